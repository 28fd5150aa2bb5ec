/*
 * Tracks whether a guest opts in to SMS and email marketing. Both start as true and are updated
 * from change events.
 */
using Microsoft.AspNetCore.Components;

namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Checkout.Components
{
    public class CheckoutMarketingPreferencesGuestVM : ComponentBase
    {
        protected override void OnInitialized()
        {
            SmsMarketing = true;
            EmailMarketing = true;
            base.OnInitialized();
        }

        public bool SmsMarketing { get; set; }

        internal void SmsMarketingChanged(ChangeEventArgs e)
        {
            // The cast needs e.Value to be a bool; any other value throws.
            SmsMarketing = (bool)e.Value;
        }

        public bool EmailMarketing { get; set; }

        internal void EmailMarketingChanged(ChangeEventArgs e)
        {
            EmailMarketing = (bool)e.Value;
        }
    }
}
