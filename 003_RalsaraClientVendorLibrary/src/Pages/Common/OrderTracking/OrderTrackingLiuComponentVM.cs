/*
 * Loads the active orders with one request after the first render, selects the first of them, and
 * lets the user close the selected order with a second request. SelectedOrder is set from items of
 * Orders here, and a successful close removes that order and moves the selection to whichever
 * order is now first.
 */
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Ralsara.Shared.Domains.Order.Dtos;
using Ralsara.Shared.Utils;
using Ralsara.Shared.Utils.Extensions;
using Ralsara.Shared.VendorApp.Domains.Order.Requests;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Ralsara.Client.Vendor.Library.Services.Navigation;

namespace Ralsara.Client.Vendor.Library.Pages.Common.OrderTracking
{
    public class OrderTrackingLiuComponentVM: PageVMBase
    {
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Loading here rather than during initialization means each state change after the
                // request needs an explicit StateHasChanged.
                await GetActiveOrders();
            }
            await base.OnAfterRenderAsync(firstRender);
        }

        public ObservableCollection<OrderDto> Orders { get; set; }

        private async Task GetActiveOrders()
        {
            ProgressStart();

            var response = await Was.PostAsync<OrderGetAllActiveForCustomerResponse>(new OrderGetAllActiveForCustomerRequest());

            if (!response.IsSuccess())
            {
                // On failure Orders becomes empty instead of staying null, so the view still has a
                // list to render.
                Orders = [];
                ShowError(response.Message);
                ProgressStop();
                StateHasChanged();
                return;
            }

            Orders = response.Data.Orders.ToObservableCollection();

            // SelectOrder already re-renders, so only the empty case calls StateHasChanged itself.
            if (Orders.Count > 0)
            {
                SelectOrder(Orders[0]);
            }
            else
            {
                StateHasChanged();
            }

            ProgressStop();
        }

        public OrderDto SelectedOrder { get; set; }

        internal void SelectOrder(OrderDto order)
        {
            SelectedOrder = order;
            StateHasChanged();
        }

        internal async void CompleteOrder()
        {
            if (SelectedOrder == null) return;

            ProgressStart();

            var response = await Was.PostAsync<OrderCloseByCustomerResponse>(new OrderCloseByCustomerRequest(SelectedOrder.OutletId, SelectedOrder.Id));

            if (!response.IsSuccess())
            {
                ShowError(response.Message);
                ProgressStop();
                return;
            }

            Orders.Remove(SelectedOrder);
            SelectedOrder = null;
            // With no orders left FirstOrDefault yields null, so nothing stays selected while the
            // view still re-renders.
            SelectOrder(Orders.FirstOrDefault());

            ProgressStop();
        }
    }
}
