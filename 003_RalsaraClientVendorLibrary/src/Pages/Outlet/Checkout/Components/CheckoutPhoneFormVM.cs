/*
 * Holds the checkout phone form, pre-filling the country code and number from P.Liu when the
 * component is initialised. GetPhoneInfo validates the bound EditForm and returns the filled-in
 * phone data, or null when the form is not ready or invalid.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Configuration;
using Ralsara.Client.Vendor.Library.Utils.FormClasses;
using Ralsara.Shared.Definitions;
using Blazored.LocalStorage;
using CommunityToolkit.Mvvm.Messaging;
using Ralsara.Shared.Domains.Customer.Dtos;
using Ralsara.Shared.Domains;

namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Checkout.Components
{
    public class CheckoutPhoneFormVM : ComponentBase
    {
        internal Dictionary<string, int> countryCodes;

        [CascadingParameter]
        protected CheckoutPage P { get; set; }

        protected override void OnInitialized()
        {
            countryCodes = CountryCodesDefinitions.countryCodes;

            Phone = new PhoneFormClass();
            // The country code is kept only if it appears among the dictionary values. Otherwise
            // FirstOrDefault yields a default pair, so the code becomes 0.
            Phone.PhoneCountryCode = countryCodes.ToList().FirstOrDefault(q => q.Value == P.Liu.PhoneCountryCode).Value;
            Phone.PhoneNumber = P.Liu.PhoneNumber;

            base.OnInitialized();
        }


        #region PRIVATE METHODS
        CountryCodesDefinitions CountryCodesDefinitions = new CountryCodesDefinitions();

        #endregion


        #region PUBLIC/INTERNAL METHODS


        #endregion

        #region EVENT HOOKS
        internal EditForm Form { get; set; }
        internal PhoneFormClass Phone { get; set; }
        /// <summary>
        /// Returns null if the form has no EditContext yet. Calling Validate also shows validation
        /// messages, so an invalid form both returns null and shows its errors in the UI.
        /// </summary>
        internal PhoneFormClass GetPhoneInfo()
        {
            if(Form.EditContext == null)
            {
                return null;
            }
            
            // Validate to make the UI refresh on errors
            if (!Form.EditContext.Validate())
            { 
                return null;
            }

            return Phone;
        }

        #endregion

    }
}
