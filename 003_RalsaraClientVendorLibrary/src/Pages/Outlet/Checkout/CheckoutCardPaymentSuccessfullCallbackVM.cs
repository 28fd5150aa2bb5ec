/*
 * After the first render, this page loads Liu and the stored card payment, keeps the payment's
 * order id, clears the stored payment, and then leaves for order tracking. When there is no order
 * id, or Liu is set, it goes to the plain tracking route. When Liu is null, it goes to that
 * order's own tracking page.
 */
using Ralsara.Client.Vendor.Library.Services.Navigation;
using Ralsara.Client.Vendor.Library.Utils.Dev;
using System;
using System.Threading.Tasks;

namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Checkout
{
    public class CheckoutCardPaymentSuccessfullCallbackVM : PageVMBase
    {

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await this.GetLiuAsync();

                await this.OrderService.OrderCardPaymentGetAsync();

                // The id is read before the clear call, which discards the stored card payment it
                // came from.
                Guid? orderId = this.OrderService.OrderCardPayment?.Id;

                await this.OrderService.OrderCardPaymentClearAsync();

                if (orderId == null)
                {
                    this.NavM.NavigateTo(NavS.OrderTrack);
                    return;
                }

                if (this.Liu is null)
                {
                    // For example, an id of abc gives the route NavS.OrderTrack followed by
                    // "/abc".
                    this.NavM.NavigateTo(NavS.OrderTrack + "/" + orderId);
                }
                else
                {
                    this.NavM.NavigateTo(NavS.OrderTrack);
                }
            }

            await base.OnAfterRenderAsync(firstRender);
        }
    }
}
