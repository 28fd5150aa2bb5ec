using Ralsara.Client.Vendor.Library.Shared.Layouts.LayoutCommon;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Rendering;

namespace Ralsara.Client.Vendor.Library.Pages.Common.AboutUs;

[Layout(typeof(CommonLayout))]
[Route("/aboutus")]
public class AboutUsPage : AboutUsPageVM
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // Sequence numbers are fixed per source position so the renderer can diff the tree. Keep
        // them constant and unique when editing.
        __builder.OpenComponent<PageTitle>(0);
        __builder.AddAttribute(1, "ChildContent", (RenderFragment)((__builder2) => {
            __builder2.AddContent(2, "About Us | ");
            // With no vendor info, the title ends after the separator.
            __builder2.AddContent(3, VendorService.VendorInfo?.VendorName);
        }
        ));
        __builder.CloseComponent();
        __builder.OpenElement(4, "div");
        __builder.AddAttribute(5, "class", "overflow-hidden");
        // The cast makes the page HTML render as raw markup instead of escaped text.
        __builder.AddContent(6, (MarkupString)FullHtmlContent);
        __builder.CloseElement();
    }
}
