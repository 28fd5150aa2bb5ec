using Ralsara.Client.Vendor.Library.Services.Navigation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Checkout.Components;

/// <summary>
/// Asks the visitor to login or register before checkout, with no option to continue as a guest.
/// </summary>
public class CheckoutLoginRequired : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "mb-4");
        builder.OpenElement(2, "p");
        builder.AddContent(3, "Please ");
        builder.OpenElement(4, "a");
        builder.AddAttribute(5, "href", NavS.Login);
        builder.AddContent(6, "login");
        builder.CloseElement();
        builder.AddContent(7, " or ");
        builder.OpenElement(8, "a");
        builder.AddAttribute(9, "href", NavS.Register);
        builder.AddContent(10, "register");
        builder.CloseElement();
        builder.AddContent(11, " to checkout.");
        builder.CloseElement();
        builder.CloseElement();
    }
}
