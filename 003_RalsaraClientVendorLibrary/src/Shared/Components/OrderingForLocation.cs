/*
 * Renders a heading with the current outlet's name and a dropdown listing every outlet in Outlets,
 * each marked Open or Closed by its IsOpenNow result. Nothing is rendered unless Outlet is set and
 * Outlets holds at least one entry. Clicking a list item passes that outlet to SelectOutlet from
 * the base class.
 */
using Ralsara.Shared.Domains.Outlet.Dtos;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Ralsara.Client.Vendor.Library.Shared.Components
{
    public partial class OrderingForLocation : OrderingForLocationVM
    {

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            if (Outlet != null)
            {
                // A null Outlets makes this lifted comparison false, so a null list and an empty
                // list both render nothing.
                if (Outlets?.Count > 0)
                {
                    __builder.OpenElement(0, "div");
                    __builder.AddAttribute(1, "class", "mb-3");
                    __builder.OpenElement(2, "h1");
                    __builder.AddAttribute(3, "class", "mb-0");
                    __builder.AddContent(4, Outlet.Name);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(5, "\r\n\r\n        ");
                    __builder.OpenElement(6, "div");
                    __builder.AddAttribute(7, "class", "dropdown-center");
                    __builder.AddMarkupContent(8, "<button class=\"btn btn-sm border-0 fw-normal dropdown-toggle\" type=\"button\" data-bs-toggle=\"dropdown\" data-bs-auto-close=\"outside\" aria-expanded=\"false\">\r\n                Change location\r\n            </button>\r\n\r\n            ");
                    __builder.OpenElement(9, "ul");
                    __builder.AddAttribute(10, "class", "dropdown-menu rounded");
                    foreach (OutletDtoForSelection outlet in Outlets)
                    {
                        // Read once per outlet so the class and the Open/Closed label agree within
                        // one render.
                        bool outletIsCurrentlyOpen = outlet.IsOpenNow();

                        __builder.OpenElement(11, "li");
                        __builder.AddAttribute(12, "class", "dropdown-item " + (outletIsCurrentlyOpen ? "cursor-pointer" : "disabled"));
                        // The lambda captures this iteration's outlet. The handler is attached to
                        // every item; open or closed only changes the class and the label.
                        __builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => SelectOutlet(outlet)));
                        __builder.OpenElement(14, "div");
                        __builder.AddAttribute(15, "class", "d-flex align-items-center justify-content-between");
                        __builder.OpenElement(16, "span");
                        __builder.AddAttribute(17, "class", "fw-bold me-2");
                        __builder.AddContent(18, outlet.Name);
                        __builder.CloseElement();

                        // The two branches use separate sequence numbers, 19 and 20, so Blazor's
                        // diffing treats them as distinct.
                        if (outletIsCurrentlyOpen)
                            __builder.AddMarkupContent(19, "<span class=\"fs-7\">Open</span>");
                        else
                            __builder.AddMarkupContent(20, "<span class=\"fs-7\">Closed</span>");
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                    // These close, in order, the ul, the dropdown-center div and the outer mb-3
                    // div.
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
            }
        }
    }
}
