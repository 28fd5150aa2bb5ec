/*
 * Lays out index pages in a fixed order: the header component, the routed page body inside a main
 * element, the footer, then a toasts component and the basket dialog. Because the toasts and
 * basket come after the page content, they are present on every page that uses this layout.
 */
using Ralsara.Client.Vendor.Library.Shared.Components;
using Ralsara.Client.Vendor.Library.Shared.Components.Basket;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Ralsara.Client.Vendor.Library.Shared.Layouts.LayoutIndex
{
    public class IndexLayout : LayoutComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<IndexLayoutHeader>(0);
            builder.CloseComponent();
            builder.AddMarkupContent(1, "\r\n\r\n");

            // Body is the page content the router hands to this layout, placed between header and
            // footer.
            builder.OpenElement(2, "main");
            builder.AddContent(3, Body);
            builder.CloseElement();
            builder.AddMarkupContent(4, "\r\n\r\n");

            builder.OpenComponent<IndexLayoutFooter>(5);
            builder.CloseComponent();
            builder.AddMarkupContent(6, "\r\n\r\n");

            builder.OpenComponent<ToastsComponent>(7);
            builder.CloseComponent();
            builder.AddMarkupContent(8, "\r\n\r\n");

            builder.OpenComponent<BasketDialog>(9);
            builder.CloseComponent();
        }
    }
}
