/*
 * Collects a guest's delivery address in an EditForm and passes it to the checkout page.
 * SetGuestAddress validates the form first. If the form has no edit context or fails validation,
 * it clears the page's selected address and re-renders. Otherwise it copies the four address
 * fields into a new address object and selects that on the page.
 */
using System;
using CommunityToolkit.Mvvm.Messaging;
using Ralsara.Client.Vendor.Library.Utils.FormClasses;
using Ralsara.Shared.Domains.Customer.Dtos;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Checkout.Components
{
    public class CheckoutDeliveryAddressGuestVM : ComponentBase, IDisposable
    {
        [CascadingParameter]
        protected CheckoutPage P { get; set; }

        [Parameter]
        public string Css { get; set; }

        protected override void OnInitialized()
        {
            FormAddress = new CustomerAddressFormClass();
            base.OnInitialized();
        }

        internal EditForm Form { get; set; }

        internal CustomerAddressFormClass FormAddress { get; set; }

        internal void SetGuestAddress()
        {
            // EditContext is null before the form is set up, and this case is treated like failed
            // validation, so the page holds no address after invalid input.
            if (Form.EditContext == null || !Form.EditContext.Validate())
            {
                P.SetSelectedAddress(null);
                StateHasChanged();
                return;
            }

            // Each valid call makes a new object, so later edits to the form reach the page only
            // when this method runs again.
            var address = new CustomerAddressDto
            {
                Address1 = FormAddress.Address1,
                Address2 = FormAddress.Address2,
                City = FormAddress.City,
                Postcode = FormAddress.Postcode
            };
            P.SetSelectedAddress(address);
        }

        public void Dispose()
        {
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }
    }
}
