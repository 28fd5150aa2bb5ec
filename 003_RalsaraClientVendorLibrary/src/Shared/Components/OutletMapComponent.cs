using Ralsara.Shared.Domains.Outlet.Dtos;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
#nullable disable

namespace Ralsara.Client.Vendor.Library.Shared.Components
{
    public partial class OutletMapComponent : OutletMapComponentVM
    {

        #pragma warning disable 1998
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.AddMarkupContent(0, "<div id=\"outlet-map\"></div>");
        }
        #pragma warning restore 1998
    }
}
