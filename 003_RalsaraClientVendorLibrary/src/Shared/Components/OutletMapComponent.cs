/*
 * Renders only an empty div with the fixed id outlet-map; whatever appears in it must be placed
 * there by code that finds it by that id.
 */
using Ralsara.Shared.Domains.Outlet.Dtos;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Ralsara.Client.Vendor.Library.Shared.Components
{
    public partial class OutletMapComponent : OutletMapComponentVM
    {

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.AddMarkupContent(0, "<div id=\"outlet-map\"></div>");
        }
    }
}
