/*
 * Backs the outlet contact page. On first render it sends the user to the choice page when no
 * outlet id is given; otherwise it pre-fills the form from the logged-in user, loads the outlet by
 * vendor id and friendly id, and broadcasts it as an OutletMessage. SendContactMessage posts the
 * form with that outlet's Id and, on success, swaps in a fresh empty form. Sending depends on the
 * outlet load having succeeded first; until then it only shows an error.
 */
using CommunityToolkit.Mvvm.Messaging;
using Ralsara.Client.Vendor.Library.Services.Navigation;
using Ralsara.Client.Vendor.Library.Utils.ComponentMessages;
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Ralsara.Client.Vendor.Library.Utils.FormClasses;
using Ralsara.Shared.Domains.Outlet.Dtos;
using Ralsara.Shared.Utils;
using Ralsara.Shared.VendorApp.Domains.Outlet.Requests;
using Ralsara.Shared.VendorApp.Domains.Outlet.Requests.ContactMessage;
using Microsoft.AspNetCore.Components;

namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Contact
{
    public class ContactPageVM : PageVMBase
    {
        [Parameter]
        public string OutletFriendlyId { get; set; }

        /// <summary>
        /// Stays null until the first-render load succeeds, and SendContactMessage checks it before
        /// posting.
        /// </summary>
        private OutletDto outlet;

        protected override void OnInitialized()
        {
            // Created before the first render so the markup has an object to bind to and the
            // pre-fill in OnAfterRenderAsync has somewhere to write.
            FormClass = new ContactMessageFormClass();
            base.OnInitialized();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // The redirect, pre-fill and outlet load run once per page instance, not on every
            // re-render.
            if (firstRender)
            {
                if (string.IsNullOrWhiteSpace(OutletFriendlyId))
                {
                    NavM.NavigateTo(NavS.Choice, forceLoad: false, replace: false);
                    return;
                }

                ProgressStart();

                // Get logged in user if present.
                if (await GetLiuAsync())
                {
                    FormClass.Name = Liu.FirstName + " " + Liu.LastName;
                    FormClass.Email = Liu.Email;
                    // The phone is joined as "+code-number", so country code 44 and number 12345
                    // give "+44-12345".
                    FormClass.Telephone = $"+{Liu.PhoneCountryCode}-{Liu.PhoneNumber}";
                }

                // Get outlet.
                Result<OutletGetByFriendlyIdResponse> outletGetResult = await Was.PostAsync<OutletGetByFriendlyIdResponse>(new OutletGetByFriendlyIdRequest
                    (VendorService.VendorInfo.VendorId, OutletFriendlyId));
                if (!outletGetResult.IsSuccess())
                {
                    ProgressStop();
                    return;
                }
                outlet = outletGetResult.Data.Outlet;
                // Sent through the default WeakReferenceMessenger so that any component registered
                // for OutletMessage receives the loaded outlet.
                WeakReferenceMessenger.Default.Send(new OutletMessage(outlet));

                ProgressStop();
            }

            await base.OnAfterRenderAsync(firstRender);
        }

        internal ContactMessageFormClass FormClass { get; set; }

        internal async void SendContactMessage()
        {
            if (outlet == null)
            {
                ShowError("Unfortunately, the contact message couldn't be sent. Please refresh the page and try again.");
                return;
            }

            ProgressStart();

            Result<ContactMessageCreateResponse> response = await Was.PostAsync<ContactMessageCreateResponse>(new ContactMessageCreateRequest
                (outlet.Id, FormClass.Name, FormClass.Email, FormClass.Telephone, FormClass.Message));
            if (!response.IsSuccess())
            {
                ShowError("Failed to send contact message, please try again!");
                return;
            }

            // Replacing the instance clears every field for the next message.
            FormClass = new ContactMessageFormClass();
            ShowSuccess("Contact message is sent successfully!");
            ProgressStop();
        }
    }
}
