/*
 * Renders a product's option groups inside the option-selection dialog. Each group gets a heading
 * with a selection hint and a list of checkboxes ordered by Index. Toggles and quantity changes go
 * to the cascaded DlgProductOptionSelector, which changes the selection, while this component
 * reads IsSelected, Quantity and the group flags back on each render. A selected option with child
 * groups renders another OptionSelectionComponent for them, so nested options appear under their
 * parent to any depth.
 */
using Ralsara.Client.Vendor.Library.Shared.Controls;
using Ralsara.Shared.Domains.Menu.Dtos;
using Ralsara.Shared.Utils.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Order.Dialogs.Components
{
    public class OptionSelectionComponent : OptionSelectionComponentVM
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // There is no wrapper element; each group's heading and list are emitted as siblings
            // at the top level.
            foreach (OptionGroupDto optionGroup in OptionGroups)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "product-options-heading-container");
                builder.OpenElement(2, "h5");
                // A group flagged with OptionQuantityIssue gets a red heading.
                builder.AddAttribute(3, "class", "product-options-heading " + (optionGroup.OptionQuantityIssue ? "text-danger" : ""));
                builder.AddContent(4, optionGroup.Name);
                builder.CloseElement();

                // Hint cases: a required group with count 1 shows "(Select 1 item)", with 3 it
                // shows "(Select 3 items)", and both add "*required"; an optional group with 3
                // shows "(Select up to 3 items)"; a count of 0 or less shows no count.
                if (optionGroup.OptionSelectionRequired)
                {
                    if (optionGroup.NumberOfOptionsToSelect == 1)
                    {
                        builder.AddMarkupContent(5, "<span class=\"ms-2 fs-7\">(Select 1 item)</span>");
                    }
                    else if (optionGroup.NumberOfOptionsToSelect > 1)
                    {
                        builder.OpenElement(6, "span");
                        builder.AddAttribute(7, "class", "ms-2 fs-7");
                        builder.AddContent(8, "(Select ");
                        builder.AddContent(9, optionGroup.NumberOfOptionsToSelect);
                        builder.AddContent(10, " items)");
                        builder.CloseElement();
                    }
                    builder.AddMarkupContent(11, "<span class=\"ms-1 fs-7 text-danger\">*required</span>");
                }
                else if (optionGroup.NumberOfOptionsToSelect == 1)
                {
                    builder.AddMarkupContent(12, "<span class=\"ms-2 fs-7\">(Select 1 item)</span>");
                }
                else if (optionGroup.NumberOfOptionsToSelect > 1)
                {
                    builder.OpenElement(13, "span");
                    builder.AddAttribute(14, "class", "ms-2 fs-7");
                    builder.AddContent(15, "(Select up to ");
                    builder.AddContent(16, optionGroup.NumberOfOptionsToSelect);
                    builder.AddContent(17, " items)");
                    builder.CloseElement();
                }
                builder.CloseElement();

                // The null-conditional makes a null list compare as false like an empty one, so
                // neither renders a list container.
                if (optionGroup.Options?.Count > 0)
                {
                    builder.OpenElement(18, "div");
                    builder.AddAttribute(19, "class", "product-options-list");
                    // Options are displayed in Index order, whatever their order in the list.
                    foreach (OptionDto option in optionGroup.Options.OrderBy(q => q.Index))
                    {
                        builder.OpenElement(20, "div");
                        builder.AddAttribute(21, "class", "product-options-item");

                        builder.OpenComponent<Checkbox>(22);
                        builder.AddComponentParameter(23, "Checked", option.IsSelected);
                        builder.AddComponentParameter(24, "CheckedChanged", EventCallback.Factory.Create<bool>(this, args =>
                        {
                            DlgProductOptionSelector.OptionToggled(optionGroup, option, args);
                        }));
                        // The group decides per option, via MaxSelectedOptionsReached, whether the
                        // Checkbox should block clicks.
                        builder.AddComponentParameter(25, "PreventClick", optionGroup.MaxSelectedOptionsReached(option));
                        builder.AddComponentParameter(26, "Text", option.Name);
                        builder.AddComponentParameter(27, "Text2", option.Price.AsPound());
                        // The price text is shown only for options that cost more than zero.
                        builder.AddComponentParameter(28, "ShowText2", option.Price > 0m);
                        builder.AddAttribute(29, "ChildContent", (RenderFragment)(childBuilder =>
                        {
                            // The quantity stepper appears only for selected options in groups
                            // that allow multiple, starting with a Min of 1.
                            if (optionGroup.AllowMultiple && option.IsSelected)
                            {
                                childBuilder.OpenComponent<Stepper>(30);
                                childBuilder.AddComponentParameter(31, "Css", "product-options-quantity");
                                childBuilder.AddComponentParameter(32, "Min", 1);
                                childBuilder.AddComponentParameter(33, "Count", option.Quantity);
                                childBuilder.AddComponentParameter(34, "CountChanged", EventCallback.Factory.Create<int>(this, arg =>
                                {
                                    DlgProductOptionSelector.OptionQuantityChanged(optionGroup, option, arg);
                                }));
                                childBuilder.CloseComponent();
                            }
                        }));
                        builder.CloseComponent();

                        // The recursion happens only for selected options with a positive quantity
                        // and child groups; the nested component receives the same dialog as a
                        // cascading value because it is a descendant.
                        if (option.IsSelected && option.Quantity > 0 && option.ChildOptionGroups.Count > 0)
                        {
                            builder.OpenComponent<OptionSelectionComponent>(35);
                            builder.AddComponentParameter(36, "OptionGroups", option.ChildOptionGroups);
                            builder.CloseComponent();
                        }

                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
            }
        }
    }
}
