/*
 * Renders a footer line, "Powered by Ralsara © " plus the year, where Ralsara links to
 * NavS.Ralsara.
 */
using Ralsara.Client.Vendor.Library.Services.Navigation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Ralsara.Client.Vendor.Library.Shared.Components
{
    public partial class RalsaraCreditComponent : ComponentBase
    {

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "p");
            __builder.AddContent(1, "Powered by ");
            __builder.OpenElement(2, "a");
            __builder.AddAttribute(3, "class", "link-footer-trim link-underlined fw-bold");
            __builder.AddAttribute(4, "href", NavS.Ralsara);
            __builder.AddContent(5, "Ralsara");
            __builder.CloseElement();
            __builder.AddContent(6, " © ");
            // The year is read from the local clock at each render, so it follows the client's
            // current year rather than a fixed value.
            __builder.AddContent(7, DateTime.Now.Year);
            __builder.CloseElement();
        }
    }
}
