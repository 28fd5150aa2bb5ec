/*
 * Renders a span reading "Version " followed by VersionService.AppVersion, which comes from the
 * base class, each time the component renders.
 */
using Ralsara.Shared.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Ralsara.Client.Vendor.Library.Shared.Components
{
    public partial class ClientVersionComponent : ClientVersionComponentVM
    {

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "span");
            __builder.AddContent(1, "Version ");
            // The value is shown exactly as given, with no formatting.
            __builder.AddContent(2, VersionService.AppVersion);
            __builder.CloseElement();
        }
    }
}
