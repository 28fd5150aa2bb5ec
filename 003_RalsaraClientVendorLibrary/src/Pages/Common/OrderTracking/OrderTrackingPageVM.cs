/*
 * Drops any query string from the current address by navigating to the part before '?', then
 * chooses which tracking component to render from the route: /order-track shows the order list
 * component, while /order-track/{guid} shows the anonymous component.
 */
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Ralsara.Shared.Definitions;
using Microsoft.AspNetCore.Components;
using System;
using System.Web;

namespace Ralsara.Client.Vendor.Library.Pages.Common.OrderTracking
{
    public class OrderTrackingPageVM : PageVMBase
    {
        [Parameter] public Guid? OrderId { get; set; }

        protected override void OnInitialized()
        {
            var uriReference = NavM.Uri;
            if (uriReference.Contains('?'))
            {
                var splitted = uriReference.Split("?");

                if (splitted.Length == 0)
                    return;

                NavM.NavigateTo(splitted[0]);
            }

            base.OnInitialized();
        }

        protected override void OnParametersSet()
        {
            // OrderId is null unless the route carries a guid segment, and the choice is
            // recomputed on every parameter change.
            if (!OrderId.HasValue)
            {
                SelectedComponent = typeof(OrderTrackingLiuComponent);
            }
            else
            {
                SelectedComponent = typeof(OrderTrackingAnonymousComponent);
            }

            base.OnParametersSet();
        }

        internal Type SelectedComponent { get; set; }
    }
}
