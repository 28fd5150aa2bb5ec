using System;
using System.Linq;
using System.Linq.Expressions;
using Ralsara.Shared.Helpers.Classes;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Checkout.Components;

public class CheckoutOpeningHours : CheckoutOpeningHoursVM
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // With no slots, the select is not rendered at all, so no time can be picked here.
        if (!PossibleOpeningHours.Any())
        {
            // Sequence 0 is used only by this early-return branch, and the normal path starts at
            // 1, so the two never share a number.
            builder.AddMarkupContent(0, "<label class=\"m-4\" for=\"schedule-order\">Sorry, there are no available times today.</label>");
            return;
        }

        builder.AddMarkupContent(1, "<div class=\"mb-1\"><span>When would you like your order?</span></div>");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "pt-2");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "form-floating");
        builder.OpenComponent<InputSelect<Guid?>>(6);
        builder.AddComponentParameter(7, "id", "schedule-order");
        builder.AddComponentParameter(8, "class", "form-select");
        builder.AddComponentParameter(9, "placeholder", "Choose a time");
        builder.AddComponentParameter(10, "aria-label", "Choose a time");
        builder.AddComponentParameter(11, "Value", SelectedOpeningHourSelectionId);
        builder.AddComponentParameter(12, "ValueExpression", (Expression<Func<Guid?>>)(() => SelectedOpeningHourSelectionId));
        // Changes go through SelectedOpeningHourChanged instead of setting the property directly,
        // so P.ExpectedAt is recomputed on every pick.
        builder.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create<Guid?>(this, new Action<Guid?>(SelectedOpeningHourChanged)));
        builder.AddAttribute(14, "ChildContent", (RenderFragment)(options =>
        {
            foreach (TimeSelection e in PossibleOpeningHours)
            {
                options.OpenElement(15, "option");
                // The option value is the slot Id. InputSelect<Guid?> parses it back, and it is
                // matched against PossibleOpeningHours by Id.
                options.AddAttribute(16, "value", e.Id);
                options.AddContent(17, e.Text);
                options.CloseElement();
            }
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(19, "<label for=\"schedule-order\">Choose a time</label>");
        builder.CloseElement();
        builder.CloseElement();
    }
}
