/*
 * Renders the checkout payment card from P.OrderService.Order: the product total with its item
 * count, outlet deals, loyalty vouchers and the outlet discount, delivery and service charge when
 * positive, then the payment total. Below that it lists the payment types that
 * PaymentTypeDefinitions.CanBeUsed allows for this outlet and user, highlights the selected one,
 * and shows an action button chosen by that selection. Button clicks call back into P, and
 * P.PaymentError, when set, appears at the bottom.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Ralsara.Shared.Utils.Extensions;
using Microsoft.AspNetCore.Components.Web;
using Ralsara.Shared.Definitions;
using Ralsara.Shared.Domains.Customer.Dtos;
using Ralsara.Shared.Domains.Order.Dtos;
using Ralsara.Client.Vendor.Library.Shared.Controls;
namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Checkout.Components
{
	public class CheckoutPaymentSelection : CheckoutPaymentSelectionVM
	{
		protected override void BuildRenderTree(RenderTreeBuilder __builder)
		{
			__builder.OpenElement(0, "div");
			__builder.AddAttribute(1, "class", "card rounded shadow text-start mb-4");
			// The header is static markup, so Blazor emits it as one fixed frame that is never
			// diffed.
			__builder.AddMarkupContent(2, "<div class=\"card-header\"><h2 class=\"h5 mb-0\">Payment</h2></div>\r\n    ");
			__builder.OpenElement(3, "div");
			__builder.AddAttribute(4, "class", "card-body");
			__builder.OpenElement(5, "div");
			__builder.AddAttribute(6, "class", "row justify-content-between mb-1");
			__builder.OpenElement(7, "div");
			__builder.AddAttribute(8, "class", "col-auto");
			__builder.AddMarkupContent(9, "\r\n                Product Total (");
			// Counts the entries in SelectedProducts, so three entries render as Product Total (3
			// items).
			__builder.AddContent(10, P.OrderService.Order.SelectedProducts.Count);
			__builder.AddMarkupContent(11, " items)\r\n            ");
			__builder.CloseElement();
			__builder.AddMarkupContent(12, "\r\n            ");
			__builder.OpenElement(13, "div");
			__builder.AddAttribute(14, "class", "col-auto");
			// Charges added to the total use AsPound, while amounts taken off use AsPoundNegative.
			__builder.AddContent(15, P.OrderService.Order.ProductTotal.AsPound());
			__builder.CloseElement();
			__builder.CloseElement();

			// Every deal, voucher and Outlet Discount row sits inside this check, so when
			// HasSelectedOutletDeals is false even selected loyalty vouchers and the discount line
			// are left out.
			if (P.OrderService.Order.HasSelectedOutletDeals)
			{
				// The heading is emitted once, before all three lists that follow.
				__builder.AddMarkupContent(16, "<span class=\"d-block\" style>Available Outlet Deals</span>");

				// Deals carrying a summary message are listed in green with their Value shown as a
				// deduction.
				foreach (SelectedDealDto outletDeal in P.OrderService.Order.SelectedOutletDealsWithSummaryMessage)
				{
					__builder.OpenElement(17, "div");
					__builder.AddAttribute(18, "class", "row justify-content-between mb-1");
					__builder.OpenElement(19, "div");
					__builder.AddAttribute(20, "class", "col col-auto text-start");
					__builder.OpenElement(21, "span");
					__builder.AddAttribute(22, "class", "d-block fs-7");
					__builder.AddAttribute(23, "style", "color: green");
					__builder.AddContent(24, outletDeal.DisplayName);
					__builder.CloseElement();
					__builder.CloseElement();
					__builder.AddMarkupContent(25, "\r\n                    ");
					__builder.OpenElement(26, "div");
					__builder.AddAttribute(27, "class", "col col-auto text-start");
					__builder.OpenElement(28, "span");
					__builder.AddAttribute(29, "class", "fs-7");
					__builder.AddAttribute(30, "style", "color:green");
					// Value goes through AsPoundNegative, so the deal's amount is shown as a
					// reduction.
					__builder.AddContent(31, outletDeal.Value.AsPoundNegative());
					__builder.CloseElement();
					__builder.CloseElement();
					__builder.CloseElement();
				}

				// Deals carrying an info message are listed in red, with that message in place of
				// an amount.
				foreach (SelectedDealDto outletDealInvalidInfo in P.OrderService.Order.SelectedOutletDealsWithInfoMessage)
				{
					__builder.OpenElement(32, "div");
					__builder.AddAttribute(33, "class", "row justify-content-between mb-1");
					__builder.OpenElement(34, "div");
					__builder.AddAttribute(35, "class", "col col-auto text-start");
					__builder.OpenElement(36, "span");
					__builder.AddAttribute(37, "class", "d-block");
					__builder.AddAttribute(38, "style", "color:red");
					__builder.AddContent(39, outletDealInvalidInfo.DisplayName);
					__builder.CloseElement();
					__builder.CloseElement();
					__builder.AddMarkupContent(40, "\r\n                    ");
					__builder.OpenElement(41, "div");
					__builder.AddAttribute(42, "class", "col col-auto text-start");
					__builder.OpenElement(43, "span");
					__builder.AddAttribute(44, "class", "fs-7");
					__builder.AddAttribute(45, "style", "color:red");
					__builder.AddContent(46, outletDealInvalidInfo.InfoMessage);
					__builder.CloseElement();
					__builder.CloseElement();
					__builder.CloseElement();
				}

				foreach (CustomerLoyaltyVoucherDto customerLoyaltyVoucher in P.OrderService.Order.SelectedCustomerLoyaltyVouchersWithSummaryMessage)
				{
					__builder.OpenElement(47, "div");
					__builder.AddAttribute(48, "class", "row justify-content-between mb-1");
					__builder.OpenElement(49, "div");
					__builder.AddAttribute(50, "class", "col col-auto text-start");
					__builder.OpenElement(51, "span");
					__builder.AddAttribute(52, "class", "d-block fs-7");
					__builder.AddAttribute(53, "style", "color: green");
					// The label joins name and code, so Name Ten Off and FriendlyCode A1 give Ten
					// Off [A1].
					__builder.AddContent(54, customerLoyaltyVoucher.Name + " [" + customerLoyaltyVoucher.FriendlyCode + "]");
					__builder.CloseElement();
					__builder.CloseElement();
					__builder.AddMarkupContent(55, "\r\n                    ");
					__builder.OpenElement(56, "div");
					__builder.AddAttribute(57, "class", "col col-auto text-start");
					__builder.OpenElement(58, "span");
					__builder.AddAttribute(59, "class", "fs-7");
					__builder.AddAttribute(60, "style", "color:green");
					// DiscountValue is shown as a deduction, the same way as the deal values
					// above.
					__builder.AddContent(61, customerLoyaltyVoucher.DiscountValue.AsPoundNegative());
					__builder.CloseElement();
					__builder.CloseElement();
					__builder.CloseElement();
				}

				__builder.OpenElement(62, "div");
				__builder.AddAttribute(63, "class", "row justify-content-between mb-1");
				__builder.AddMarkupContent(64, "<div class=\"col-auto\">\r\n                    Outlet Discount\r\n                </div>\r\n                ");
				__builder.OpenElement(65, "div");
				__builder.AddAttribute(66, "class", "col-auto");
				// The order-wide OrderDiscount appears as a single deduction after the individual
				// deals and vouchers.
				__builder.AddContent(67, P.OrderService.Order.OrderDiscount.AsPoundNegative());
				__builder.CloseElement();
				__builder.CloseElement();
			}
			// The check is strictly greater than zero, so a zero or negative DeliveryCost hides
			// the row instead of showing a zero amount.
			if (P.OrderService.Order.DeliveryCost > Decimal.Zero)
			{
				__builder.OpenElement(68, "div");
				__builder.AddAttribute(69, "class", "row justify-content-between mb-1");
				__builder.AddMarkupContent(70, "<div class=\"col-auto\">\r\n                    Delivery\r\n                </div>\r\n                ");
				__builder.OpenElement(71, "div");
				__builder.AddAttribute(72, "class", "col-auto");
				__builder.AddContent(73, P.OrderService.Order.DeliveryCost.AsPound());
				__builder.CloseElement();
				__builder.CloseElement();
			}
			// Same rule as delivery: the Service Charge row appears only for a positive amount.
			if (P.OrderService.Order.ServiceCharge > Decimal.Zero)
			{
				__builder.OpenElement(74, "div");
				__builder.AddAttribute(75, "class", "row justify-content-between mb-1");
				__builder.AddMarkupContent(76, "<div class=\"col-auto\">\r\n                    Service Charge\r\n                </div>\r\n                ");
				__builder.OpenElement(77, "div");
				__builder.AddAttribute(78, "class", "col-auto");
				__builder.AddContent(79, P.OrderService.Order.ServiceCharge.AsPound());
				__builder.CloseElement();
				__builder.CloseElement();
			}
			// Closes card-body; the footer that follows holds the total, the payment choice and
			// the action button.
			__builder.CloseElement();
			__builder.AddMarkupContent(80, "\r\n\r\n    ");
			__builder.OpenElement(81, "div");
			__builder.AddAttribute(82, "class", "card-footer bg-transparent");
			__builder.OpenElement(83, "div");
			__builder.AddAttribute(84, "class", "row justify-content-between mb-2");
			__builder.AddMarkupContent(85, "<div class=\"col-auto\"><span class=\"fw-bold\">Payment Total</span></div>\r\n            ");
			__builder.OpenElement(86, "div");
			__builder.AddAttribute(87, "class", "col-auto");
			__builder.OpenElement(88, "span");
			__builder.AddAttribute(89, "class", "fw-bold");
			// The card adds nothing up itself; PaymentTotal is read exactly as the order holds it.
			__builder.AddContent(90, P.OrderService.Order.PaymentTotal.AsPound());
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.AddMarkupContent(91, "\r\n\r\n        ");
			__builder.OpenElement(92, "div");
			__builder.AddAttribute(93, "class", "row align-items-center mb-4");
			__builder.AddMarkupContent(94, "<div class=\"col col-auto\"><span class=\"me-2\">Pay with:</span></div>\r\n\r\n            ");
			__builder.OpenElement(95, "div");
			__builder.AddAttribute(96, "class", "col");
			__builder.OpenElement(97, "div");
			__builder.AddAttribute(98, "class", "btn-group");
			__builder.AddAttribute(99, "role", "group");
			__builder.AddAttribute(100, "aria-label", "Pay with");

			// Declared once and reset to btn-light at the start of each pass, so a highlight never
			// carries over to the next type.
			string css;
			foreach (PaymentTypeDto paymentType in PaymentTypeDefinitions.Collection)
			{
				css = "btn-light";
				// With no payment type chosen, the null-conditional gives null and no button gets
				// the btn-secondary highlight.
				if (paymentType.Id == P.OrderService.Order.PaymentType?.Id)
				{
					css = "btn-secondary";
				}
				// CanBeUsed decides for each type from the outlet's cash and card flags, whether
				// P.Liu is set, the guest-cash flag and StripeClientKey. Types it rejects get no
				// button at all.
				if (PaymentTypeDefinitions.CanBeUsed(paymentType, P.Outlet.AcceptsCash, P.Outlet.AcceptsCard, P.Liu != null, P.Outlet.EnableCashPaymentsForGuestCheckout, StripeClientKey))
				{
					__builder.OpenElement(101, "button");
					__builder.AddAttribute(102, "class", "btn " + css);
					__builder.AddAttribute(103, "type", "button");
					// Each iteration's paymentType is captured separately, so every button selects
					// its own type.
					__builder.AddAttribute(104, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => P.SetSelectedPaymentType(paymentType)));
					__builder.OpenElement(105, "span");
					__builder.AddContent(106, paymentType.DisplayName);
					__builder.CloseElement();
					__builder.AddMarkupContent(107, "\r\n                                ");
					__builder.OpenComponent<BootstrapIcon>(108);
					__builder.AddComponentParameter(109, "Css", "ms-2");
					__builder.AddComponentParameter(110, "Icon", paymentType.IconName);
					__builder.CloseComponent();
					__builder.CloseElement();
				}
			}
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();
			// The action button depends on the selected type: Cash wires
			// P.PlaceOrderAndPayWithCash and Stripe wires P.PlaceOrderWithStripe. Any other type,
			// or no selection, renders no action button.
			if (P.OrderService.Order.PaymentType?.Id == PaymentTypeDefinitions.Cash.Id)
			{
				__builder.OpenElement(111, "button");
				__builder.AddAttribute(112, "class", "btn btn-lg btn-primary d-flex justify-content-center align-items-center w-100");
				__builder.AddAttribute(113, "type", "button");
				// Blazor drops a boolean attribute whose value is false, so the button is disabled
				// only while P.IsLoading is true.
				__builder.AddAttribute(114, "disabled", P.IsLoading);
				__builder.AddAttribute(115, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, P.PlaceOrderAndPayWithCash));
				__builder.AddMarkupContent(116, "<span>Place Order</span>\r\n                ");
				__builder.OpenComponent<BootstrapIcon>(117);
				__builder.AddComponentParameter(118, "Css", "ms-2");
				__builder.AddComponentParameter(119, "Icon", "check-circle-fill");
				__builder.CloseComponent();
				__builder.CloseElement();
			}
			else if (P.OrderService.Order.PaymentType?.Id == PaymentTypeDefinitions.Stripe.Id)
			{
				// Shown only for the Stripe type; its label reads Continue to payment, and the
				// click goes to P.PlaceOrderWithStripe.
				__builder.OpenElement(120, "button");
				__builder.AddAttribute(121, "class", "btn btn-lg btn-primary d-flex justify-content-center align-items-center w-100");
				__builder.AddAttribute(122, "type", "button");
				__builder.AddAttribute(123, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, P.PlaceOrderWithStripe));
				__builder.AddMarkupContent(124, "<span>Continue to payment</span>\r\n                ");
				__builder.OpenComponent<BootstrapIcon>(125);
				__builder.AddComponentParameter(126, "Css", "ms-2");
				__builder.AddComponentParameter(127, "Icon", "arrow-right-circle");
				__builder.CloseComponent();
				__builder.CloseElement();
			}
			// Null, empty and whitespace-only errors all count as no error, so no empty red
			// paragraph is rendered.
			if (!String.IsNullOrWhiteSpace(P.PaymentError))
			{
				__builder.OpenElement(128, "div");
				__builder.AddAttribute(129, "class", "mb-3");
				__builder.OpenElement(130, "p");
				__builder.AddAttribute(131, "class", "text-danger");
				__builder.AddContent(132, P.PaymentError);
				__builder.CloseElement();
				__builder.CloseElement();
			}
			__builder.CloseElement();
			__builder.CloseElement();
		}
	}
}
