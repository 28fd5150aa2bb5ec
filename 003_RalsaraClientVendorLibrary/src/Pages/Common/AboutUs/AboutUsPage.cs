using Ralsara.Client.Vendor.Library.Shared.Layouts.LayoutCommon;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace Ralsara.Client.Vendor.Library.Pages.Common.AboutUs;

[Layout(typeof(CommonLayout))]
[Route("/aboutus")]
public class AboutUsPage : AboutUsPageVM
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<PageTitle>(0);
        __builder.AddAttribute(1, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            __builder2.AddContent(2, "About Us | ");
            __builder2.AddContent(3, VendorService.VendorInfo?.VendorName);
        }
        ));
        __builder.CloseComponent();
        __builder.OpenElement(4, "div");
        __builder.AddAttribute(5, "class", "overflow-hidden");
        __builder.AddContent(6, (Microsoft.AspNetCore.Components.MarkupString)FullHtmlContent);
        __builder.CloseElement();
    }
}
