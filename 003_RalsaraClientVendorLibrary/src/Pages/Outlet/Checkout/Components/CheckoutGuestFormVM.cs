/*
 * Keeps a guest's contact details in a form, with a phone country code chosen by default.
 * GetGuestInfo returns the details only after the form validates.
 */
using System.Collections.Generic;
using System.Linq;
using Ralsara.Client.Vendor.Library.Utils.FormClasses;
using Ralsara.Shared.Definitions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Checkout.Components
{
    public class CheckoutGuestFormVM : ComponentBase
    {
        internal Dictionary<string, int> countryCodes;

        private CountryCodesDefinitions CountryCodesDefinitions = new CountryCodesDefinitions();

        protected override void OnInitialized()
        {
            Guest = new GuestFormClass();
            countryCodes = CountryCodesDefinitions.countryCodes;
            // The default is the value of whichever entry the dictionary enumerates first, and
            // First throws if the dictionary is empty.
            Guest.PhoneCountryCode = countryCodes.ToList().First().Value;
            base.OnInitialized();
        }

        internal EditForm Form { get; set; }

        internal GuestFormClass Guest { get; set; }

        /// <summary>
        /// Returns the same Guest instance, not a copy. Null means the form has no edit context yet
        /// or failed validation.
        /// </summary>
        internal GuestFormClass GetGuestInfo()
        {
            if (Form.EditContext == null)
            {
                return null;
            }

            if (!Form.EditContext.Validate())
            {
                return null;
            }

            return Guest;
        }
    }
}
