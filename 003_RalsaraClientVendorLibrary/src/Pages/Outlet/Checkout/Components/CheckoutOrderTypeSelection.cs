/*
 * Renders the checkout's order-type toggle from OrderTypeDefinitions.Items, emitting buttons only
 * for Collection and Delivery and each only when the outlet has it enabled. The button matching
 * the order's current type gets the btn-tertiary style, and a click hands that type to
 * P.SetSelectedOrderType.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Ralsara.Shared.Definitions;
using Ralsara.Client.Vendor.Library.Shared.Controls;
namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Checkout.Components
{
	public class CheckoutOrderTypeSelection : CheckoutOrderTypeSelectionVM
	{
		protected override void BuildRenderTree(RenderTreeBuilder __builder)
		{
			__builder.OpenElement(0, "div");
			__builder.AddAttribute(1, "class", "btn-group");
			__builder.AddAttribute(2, "role", "group");
			__builder.AddAttribute(3, "aria-label", "Order for");
			foreach (var type in OrderTypeDefinitions.Items)
			{
				string css = "btn-light";
				// With no order yet, the null-conditional yields null, so no button is
				// highlighted.
				if (type == P.OrderService.Order?.OrderType)
				{
					css = "btn-tertiary";
				}
				if (type == OrderTypeDefinitions.Collection && P.Outlet.CollectionEnabled)
				{
					__builder.OpenElement(4, "button");
					__builder.AddAttribute(5, "class", "btn " + css + " d-flex justify-content-center align-items-center w-100");
					__builder.AddAttribute(6, "type", "button");
					// The foreach variable is fresh on each iteration, so each lambda passes its
					// own type rather than the last one in the list.
					__builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => P.SetSelectedOrderType(type)));
					__builder.OpenElement(8, "span");
					__builder.AddContent(9, type.Name);
					__builder.CloseElement();
					__builder.AddMarkupContent(10, "\r\n                ");
					__builder.OpenComponent<BootstrapIcon>(11);
					__builder.AddComponentParameter(12, "Css", "ms-2");
					__builder.AddComponentParameter(13, "Icon", type.IconName);
					__builder.CloseComponent();
					__builder.CloseElement();
				}
				// This block repeats the Collection markup with its own sequence numbers; Blazor's
				// diffing needs each source position to keep a distinct, constant number, so the
				// two blocks cannot share them.
				if (type == OrderTypeDefinitions.Delivery && P.Outlet.DeliveryEnabled)
				{
					__builder.OpenElement(14, "button");
					__builder.AddAttribute(15, "class", "btn " + css + " d-flex justify-content-center align-items-center w-100");
					__builder.AddAttribute(16, "type", "button");
					__builder.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => P.SetSelectedOrderType(type)));
					__builder.OpenElement(18, "span");
					__builder.AddContent(19, type.Name);
					__builder.CloseElement();
					__builder.AddMarkupContent(20, "\r\n                ");
					__builder.OpenComponent<BootstrapIcon>(21);
					__builder.AddComponentParameter(22, "Css", "ms-2");
					__builder.AddComponentParameter(23, "Icon", type.IconName);
					__builder.CloseComponent();
					__builder.CloseElement();
				}
			}
			__builder.CloseElement();
		}
	}
}
