/*
 * Renders the franchise page at /franchise under CommonLayout. The browser title is "Franchise | "
 * plus the vendor name, and the body is the FullHtmlContent that FranchisePageVM loads, placed
 * inside an overflow-hidden div.
 */
using Ralsara.Client.Vendor.Library.Shared.Layouts.LayoutCommon;
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Ralsara.Shared.Definitions;
using Ralsara.Shared.Utils;
using Ralsara.Shared.VendorApp.Domains.Vendor.Requests.CustomPage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Rendering;

namespace Ralsara.Client.Vendor.Library.Pages.Common.Franchise;

[Layout(typeof(CommonLayout))]
[Route("/franchise")]
public class FranchisePage : FranchisePageVM
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<PageTitle>(0);
        __builder.AddAttribute(1, "ChildContent", (RenderFragment)((__builder2) => {
            __builder2.AddContent(2, "Franchise | ");
            __builder2.AddContent(3, VendorService.VendorInfo?.VendorName);
        }
        ));
        __builder.CloseComponent();
        __builder.AddMarkupContent(4, "\r\n\r\n");
        __builder.OpenElement(5, "div");
        __builder.AddAttribute(6, "class", "overflow-hidden");
        // Casting to MarkupString makes Blazor insert the HTML as markup instead of encoding it as
        // text, so the custom page's tags render as elements.
        __builder.AddContent(7, (MarkupString)FullHtmlContent);
        __builder.CloseElement();
    }
}
