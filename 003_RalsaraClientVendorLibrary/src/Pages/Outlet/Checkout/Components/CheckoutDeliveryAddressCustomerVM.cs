/*
 * Lets a signed-in customer choose a delivery address on the checkout page or add a new one in a
 * collapsible panel. On start it takes the page's address list, or an empty list, and selects the
 * first entry on the page. Submitting the panel's form turns the form fields into an address, adds
 * it to the list, selects it on the page and closes the panel. AppJS opens and closes the panel by
 * an element id that is a GUID made for each component instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Messaging;
using Ralsara.Client.Vendor.Library.Services.Javascript;
using Ralsara.Client.Vendor.Library.Utils.FormClasses;
using Ralsara.Shared.Domains.Customer.Dtos;
using Microsoft.AspNetCore.Components;

namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Checkout.Components
{
    public class CheckoutDeliveryAddressCustomerVM : ComponentBase, IDisposable
    {
        [CascadingParameter]
        protected CheckoutPage P { get; set; }

        [Parameter]
        public string Css { get; set; }

        [Inject]
        protected AppJS JS { get; set; }

        protected override void OnInitialized()
        {
            // Both JS collapse calls find the panel by this id, so the panel element must carry
            // the same value.
            NewAddressPanelId = Guid.NewGuid().ToString();
            NewAddress = new CustomerAddressFormClass();
            // When P.CustomerAddresses is not null, this is the page's own list object, so
            // addresses added here also show up there.
            CustomerAddresses = P.CustomerAddresses ?? new List<CustomerAddressDto>();
            // FirstOrDefault gives null for an empty list, so the page then starts with no
            // selected address.
            P.SetSelectedAddress(CustomerAddresses.FirstOrDefault());
            base.OnInitialized();
        }

        internal List<CustomerAddressDto> CustomerAddresses { get; set; }

        internal string NewAddressPanelId { get; set; }

        internal CustomerAddressFormClass NewAddress { get; set; }

        internal void NewAddressPanelShow()
        {
            // Each opening starts a new form, so fields typed earlier are cleared.
            NewAddress = new CustomerAddressFormClass();
            JS.CollapseShow(NewAddressPanelId);
            StateHasChanged();
        }

        internal async void NewAddressPanelHide()
        {
            JS.CollapseHide(NewAddressPanelId);
            // The re-render and the form reset wait until this 200 ms pause has passed after the
            // collapse starts.
            await Task.Delay(200);
            StateHasChanged();
            NewAddress = new CustomerAddressFormClass();
        }

        internal void NewAddressFormSubmit()
        {
            var address = new CustomerAddressDto
            {
                Address1 = NewAddress.Address1,
                Address2 = NewAddress.Address2,
                City = NewAddress.City,
                Postcode = NewAddress.Postcode
            };
            // The new address is added to the list before it is selected, so it appears among the
            // choices.
            CustomerAddresses.Add(address);
            P.SetSelectedAddress(address);
            // NewAddressPanelHide is not awaited, so this method returns before the delayed
            // re-render and form reset.
            NewAddressPanelHide();
        }

        public void Dispose()
        {
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }
    }
}
