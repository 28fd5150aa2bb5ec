/*
 * Reads the Stripe client key from configuration when the component is initialised. On the first
 * render, it also gives the order a default payment type through the cascaded page if none is set:
 * Stripe when the outlet accepts cards, otherwise cash. StateChanged lets outside code ask this
 * component to re-render.
 */
using System;
using System.Text.Json;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Ralsara.Client.Vendor.Library.Utils;
using Ralsara.Client.Vendor.Library.Utils.FormClasses;
using Ralsara.Shared.Definitions;
using Blazored.LocalStorage;
using CommunityToolkit.Mvvm.Messaging;
using Ralsara.Shared.Domains.Customer.Dtos;
using Ralsara.Shared.Domains;

namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Checkout.Components
{
    /// <summary>
    /// Lets the customer decide what Stripe (cards) or alternative payment method should be used to complete the order.
    /// We will only do this if the outlet says we can. Otherwise we pay collect or cash
    /// </summary>
    public class CheckoutPaymentSelectionVM : ComponentBase
    {
        [Inject]
        protected IConfiguration Config { get; set; }

        [CascadingParameter]
        protected CheckoutPage P { get; set; }

        protected override void OnInitialized()
        {
            InitializeStripeClientKey();

            base.OnInitialized();
        }

        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                // Only an unset payment type is replaced, so a value already on the order survives
                // the first render.
                if (P.OrderService.Order.PaymentType == null)
                {
                    if (P.Outlet.AcceptsCard)
                    {
                        P.SetSelectedPaymentType(PaymentTypeDefinitions.Stripe);
                    }
                    else
                    {
                        P.SetSelectedPaymentType(PaymentTypeDefinitions.Cash);
                    }
                }
            }

            base.OnAfterRender(firstRender);
        }


        #region PRIVATE METHODS
        internal string StripeClientKey { get; set; }
        /// <summary>
        /// A missing key leaves StripeClientKey null, since the configuration indexer returns null.
        /// Any exception is swallowed, with the same result.
        /// </summary>
        private void InitializeStripeClientKey()
        {
            try
            {
                StripeClientKey = Config["StripeRalsaraClientKey"];
            }
            catch (Exception)
            {
            }
        }


        #endregion


        #region PUBLIC/INTERNAL METHODS


        #endregion

        #region EVENT HOOKS


        /// <summary>
        /// StateHasChanged is protected on ComponentBase, so this internal wrapper is how other
        /// classes in the library can trigger a re-render.
        /// </summary>
        internal void StateChanged()
        {
            StateHasChanged();
        }

        #endregion

    }
}
