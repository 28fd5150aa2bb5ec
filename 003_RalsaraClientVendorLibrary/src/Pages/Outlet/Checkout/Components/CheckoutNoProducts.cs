using Ralsara.Client.Vendor.Library.Services.Navigation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Checkout.Components;

/// <summary>
/// Message for an empty basket. The "menu" link goes to NavS.Choice.
/// </summary>
public class CheckoutNoProducts : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "mb-4");
        builder.OpenElement(2, "p");
        builder.AddContent(3, "There are no items in your basket. Please view our ");
        builder.OpenElement(4, "a");
        builder.AddAttribute(5, "href", NavS.Choice);
        builder.AddContent(6, "menu");
        builder.CloseElement();
        builder.AddContent(7, " to start your order.");
        builder.CloseElement();
        builder.CloseElement();
    }
}
