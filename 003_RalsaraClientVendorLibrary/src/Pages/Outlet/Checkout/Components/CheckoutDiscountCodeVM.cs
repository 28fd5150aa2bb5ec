/*
 * Applies a discount code typed at checkout as either a deal or a customer loyalty voucher.
 * Pressing Enter or calling TryApplyFriendlyCodeDeal clears both messages and rejects a blank
 * code. It then posts a lookup for the outlet and code through Was. If the lookup succeeds, the
 * result goes to P.OrderService as a deal or as a voucher. On success the code box is cleared, the
 * component re-renders and P.OrderChanged tells the page that the order has changed. Any failure
 * sets ErrorMessage and returns early.
 */
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Ralsara.Shared.Utils;
using Ralsara.Shared.VendorApp.Domains.Outlet.Requests.Promotion;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Checkout.Components
{
    public class CheckoutDiscountCodeVM : PageVMBase
    {
        [CascadingParameter]
        protected CheckoutPage P { get; set; }

        internal string FriendlyCode { get; set; }

        internal string ErrorMessage { get; set; }

        internal string SuccessMessage { get; set; }

        internal void TB_OnKeyDown(KeyboardEventArgs args)
        {
            // The key is lowercased, so "Enter" matches, and every other key does nothing.
            if (args.Key.ToLower() == "enter")
            {
                TryApplyFriendlyCodeDeal();
            }
        }

        internal async void TryApplyFriendlyCodeDeal()
        {
            ErrorMessage = "";
            SuccessMessage = "";

            // A code that is empty or only whitespace is rejected here, and no request is sent.
            if (string.IsNullOrWhiteSpace(FriendlyCode))
            {
                ErrorMessage = "Invalid Discount Code!";
                StateHasChanged();
                return;
            }

            // The lookup is limited to the page's outlet by passing P.Outlet.Id with the code.
            var response = await Was.PostAsync<PromotionGetByFriendlyCodeResponse>(new PromotionGetByFriendlyCodeRequest(P.Outlet.Id, FriendlyCode));
            if (!response.IsSuccess())
            {
                ErrorMessage = response.Message;
                StateHasChanged();
                return;
            }

            var deal = response.Data.Deal;
            var productIds = response.Data.ProductIds;
            var loyaltyVoucher = response.Data.CustomerLoyaltyVoucher;

            // The deal branch wins whenever both the deal and its product ids are present. A
            // voucher is used only otherwise. If neither is present, no message is set, but the
            // code is still cleared and OrderChanged still runs.
            if (deal != null && productIds != null)
            {
                Result dealResult = P.OrderService.AvailableDealAddByFriendlyCode(deal, productIds);
                if (!dealResult.IsSuccess())
                {
                    ErrorMessage = dealResult.Message;
                    StateHasChanged();
                    return;
                }

                SuccessMessage = deal.Name + " [" + deal.FriendlyCode + "] deal is applied successfully.";
            }
            else if (loyaltyVoucher != null)
            {
                Result voucherResult = P.OrderService.AvailableCustomerLoyaltyVoucherAdd(loyaltyVoucher);
                if (!voucherResult.IsSuccess())
                {
                    ErrorMessage = voucherResult.Message;
                    StateHasChanged();
                    return;
                }

                SuccessMessage = loyaltyVoucher.Name + " [" + loyaltyVoucher.FriendlyCode + "] loyalty voucher is applied successfully.";
            }

            FriendlyCode = "";
            StateHasChanged();
            // This is reached only after a successful apply or an empty response, because every
            // failure returns earlier.
            P.OrderChanged();
        }
    }
}
