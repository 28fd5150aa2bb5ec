/*
 * Renders an opening-hours block: a heading with a clock icon, then either a single 24/7 message
 * when the outlet is always open, or one line per entry in OpenTimes. Each line shows the entry's
 * first and second items separated by a spacer.
 */
using Ralsara.Client.Vendor.Library.Shared.Controls;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Ralsara.Client.Vendor.Library.Shared.Layouts.LayoutOutlet
{
    public class OutletOpenTimesComponent : OutletOpenTimesComponentVM
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "opening-hours");
            builder.OpenElement(2, "h6");
            builder.AddMarkupContent(3, "<span>Opening Hours</span>\r\n        ");
            builder.OpenElement(4, "span");
            builder.OpenComponent<BootstrapIcon>(5);
            builder.AddComponentParameter(6, "Icon", "clock-fill");
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            // OutletIsAlwaysOpen takes precedence over any list. OpenTimes?.Count > 0 is false for
            // a null list, so a null or empty list with the flag off shows only the heading.
            if (OutletIsAlwaysOpen)
            {
                builder.AddMarkupContent(7, "<span>We are open 24/7!</span>");
            }
            else if (OpenTimes?.Count > 0)
            {
                // Every iteration reuses sequence numbers 8 to 14, which Blazor allows inside
                // loops; two entries produce two lines, each ended by a br.
                foreach (var openTime in OpenTimes)
                {
                    builder.OpenElement(8, "span");
                    builder.AddContent(9, openTime.Item1);
                    builder.CloseElement();
                    builder.AddMarkupContent(10, "\r\n                ");
                    builder.AddMarkupContent(11, "<span> &emsp;</span>\r\n                ");
                    builder.OpenElement(12, "span");
                    builder.AddContent(13, openTime.Item2);
                    builder.CloseElement();
                    builder.AddMarkupContent(14, "\r\n                <br>");
                }
            }

            builder.CloseElement();
        }
    }
}
