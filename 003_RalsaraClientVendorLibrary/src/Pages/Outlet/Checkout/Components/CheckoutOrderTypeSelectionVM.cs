/*
 * Sets the checkout order type to a default on the component's first render, through the cascaded
 * page. This happens only when none is chosen yet. Delivery is preferred over collection. If the
 * outlet enables neither, the order type stays null.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Ralsara.Client.Vendor.Library.Utils;
using Ralsara.Client.Vendor.Library.Utils.FormClasses;
using Ralsara.Shared.Definitions;
using Blazored.LocalStorage;
using Ralsara.Shared.Helpers;
using Ralsara.Shared.Helpers.Classes;
using CommunityToolkit.Mvvm.Messaging;

namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Checkout.Components
{
    /// <summary>
    /// Lets the customer select the order type
    /// </summary>
    public class CheckoutOrderTypeSelectionVM : ComponentBase
    {
        [CascadingParameter]
        protected CheckoutPage P { get; set; }

        #region PRIVATE METHODS
        #endregion


        #region PUBLIC/INTERNAL METHODS
        #endregion

        #region EVENT HOOKS

        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                // The null-conditional also treats a missing order as having no type. Running only
                // on the first render keeps a later user choice from being overwritten.
                if (P.OrderService.Order?.OrderType == null)
                {
                    // Set default order type
                    if (P.Outlet.DeliveryEnabled)
                    {
                        P.SetSelectedOrderType(OrderTypeDefinitions.Delivery);
                    }
                    else if (P.Outlet.CollectionEnabled)
                    {
                        P.SetSelectedOrderType(OrderTypeDefinitions.Collection);
                    }
                }
            }
            base.OnAfterRender(firstRender);
        }
        #endregion
    }
}
