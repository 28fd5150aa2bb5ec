/*
 * Renders the outlet selection page from the outlets ChoicePageVM loads. It shows a title with the
 * vendor name, then one of three things: a placeholder while the list is still null, a message
 * when it is empty, or a grid of clickable cards. Each card shows the outlet name, the non-blank
 * parts of its address, a button label chosen by current collection and delivery availability, and
 * today's hours or an always-open note. Clicking a card calls SelectOutlet, which navigates to
 * that outlet's order page.
 */
using Ralsara.Client.Vendor.Library.Shared.Layouts.LayoutCommon;
using Ralsara.Client.Vendor.Library.Shared.Components.Placeholders;
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Ralsara.Shared.VendorApp.Domains.Outlet.Requests;
using Ralsara.Shared.Utils.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;


namespace Ralsara.Client.Vendor.Library.Pages.Common.OutletSelection;

[Route("/choice")]
[Layout(typeof(CommonLayout))]
public class ChoicePage : ChoicePageVM
{
	/// <summary>
	/// Each early return below leaves the tree balanced, because it happens after the title
	/// component is closed and before any element is opened.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        #region Component Open/Close
        __builder.OpenComponent<PageTitle>(0);
        __builder.AddAttribute(1, "ChildContent", (RenderFragment)(__builder2 => {
            __builder2.AddContent(2, "Choice | ");
            // VendorInfo is read with a null check, so the title falls back to just the prefix
            // when the vendor isn't loaded.
            __builder2.AddContent(3, VendorService.VendorInfo?.VendorName);
        }
        ));
        __builder.CloseComponent();
    #endregion
        
    #region Loading

        // Outlets stays null until the load in ChoicePageVM assigns it, including when that load
        // fails, so the placeholder covers both cases.
        if (Outlets == null)
        {
            __builder.OpenComponent<PagePlaceholderComponent>(4);
            __builder.CloseComponent();
            return;
        }

        #endregion

        #region No Outlets

        // An empty list is a loaded state, distinct from null, and gets a message instead of the
        // grid.
        if (Outlets.Count == 0)
        {
            __builder.AddMarkupContent(5, "<h1><span class=\"text-danger\">=(</span> No Outlets Found</h1>\r\n\t");
            __builder.AddMarkupContent(6, "<p>Sorry, there are currently no available outlets to select.</p>");
            return;
        }

        #endregion

        __builder.AddMarkupContent(7, "<h1>Select an Outlet</h1>\r\n    ");
    __builder.AddMarkupContent(8, "<p>Select your nearest outlet to view its menu and start your order.</p>");
    __builder.OpenElement(9, "div");
    // One card per line on the smallest screens, growing to two, three and four per row at the sm,
    // md and xxl breakpoints.
    __builder.AddAttribute(10, "class", "mt-5 mb-5 row row-cols-1 row-cols-sm-2 row-cols-md-3 row-cols-xxl-4 align-items-stretch justify-content-center outlets-row");

    foreach (var outlet in Outlets)
    {
        __builder.OpenElement(11, "div");
        __builder.AddAttribute(12, "class", "col");
        __builder.OpenElement(13, "div");
        __builder.AddAttribute(14, "class", "card cursor-pointer h-100 outlet-card");
        // The lambda captures the foreach variable, which is fresh for each iteration in C#, so
        // each card's click selects its own outlet and not the last one.
        __builder.AddAttribute<MouseEventArgs>(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => {
            SelectOutlet(outlet);
        }));
        __builder.OpenElement(16, "div");
        __builder.AddAttribute(17, "class", "card-body");
        __builder.OpenElement(18, "div");
        __builder.AddAttribute(19, "class", "d-flex flex-column justify-content-between h-100");
        __builder.OpenElement(20, "div");
        __builder.OpenElement(21, "h3");
        __builder.AddAttribute(22, "class", "card-title fs-6");
        __builder.AddContent(23, outlet.Name);
        __builder.CloseElement();
        __builder.AddMarkupContent(24, "\r\n\r\n                                ");
        __builder.OpenElement(25, "address");
        __builder.AddAttribute(26, "class", "d-flex flex-wrap justify-content-center fs-7");
        // Each address part gets a span only when it has non-whitespace text; a null Address skips
        // all four through the null-conditional.
        if (!string.IsNullOrWhiteSpace(outlet.Address?.Address1))
        {
            __builder.OpenElement(27, "span");
            __builder.AddAttribute(28, "class", "outlet-address-text");
            __builder.AddContent(29, outlet.Address?.Address1);
            __builder.CloseElement();
        }
        if (!string.IsNullOrWhiteSpace(outlet.Address?.Address2))
        {
            __builder.OpenElement(30, "span");
            __builder.AddAttribute(31, "class", "outlet-address-text");
            __builder.AddContent(32, outlet.Address?.Address2);
            __builder.CloseElement();
        }
        if (!string.IsNullOrWhiteSpace(outlet.Address?.City))
        {
            __builder.OpenElement(33, "span");
            __builder.AddAttribute(34, "class", "outlet-address-text");
            __builder.AddContent(35, outlet.Address?.City);
            __builder.CloseElement();
        }
        if (!string.IsNullOrWhiteSpace(outlet.Address?.Postcode))
        {
            __builder.OpenElement(36, "span");
            __builder.AddAttribute(37, "class", "outlet-address-text");
            __builder.AddContent(38, outlet.Address?.Postcode);
            __builder.CloseElement();
        }
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(39, "\r\n\r\n                            ");
        __builder.OpenElement(40, "div");
        __builder.AddAttribute(41, "class", "py-2");

        // If both collection and delivery are available the label is "Order", if only one is it
        // names that one, and if neither is it is "View Menu" with a red closed note. For example,
        // collection open with delivery closed fails the first test and matches the second. The
        // button has no handler of its own; its click bubbles to the card's handler.
        if (IsCollectionAvailableNow(outlet) && IsDeliveryAvailableNow(outlet))
        {
            __builder.AddMarkupContent(42, "<button class=\"btn btn-secondary\" type=\"button\">Order</button>");
        } else if (IsCollectionAvailableNow(outlet))
        {
            __builder.AddMarkupContent(43, "<button class=\"btn btn-secondary\" type=\"button\">Order for Collection</button>");
        } else if (IsDeliveryAvailableNow(outlet))
        {
            __builder.AddMarkupContent(44, "<button class=\"btn btn-secondary\" type=\"button\">Order for Delivery</button>");
        } else
        {
            __builder.AddMarkupContent(45, "<button class=\"btn btn-secondary\" type=\"button\">View Menu</button>\r\n                                    <br>\r\n                                    ");
            __builder.AddMarkupContent(46, "<span class=\"text-center fw-bolder\" style=\"color: red;\">(Closed Now)</span>");
        }

        __builder.AddMarkupContent(47, "<br>");

        // Outlets not flagged always open list each of today's hour strings on its own green line;
        // always-open outlets get a single "Open 24/7" line instead.
        if (!outlet.IsAlwaysOpen)
        {
            foreach (var todaysHours in outlet.GetTodaysHoursStrings())
            {
                __builder.OpenElement(48, "span");
                __builder.AddAttribute(49, "class", "mb-1 small");
                __builder.AddAttribute(50, "style", "color : green;");
                __builder.AddContent(51, todaysHours);
                __builder.CloseElement();
                __builder.AddMarkupContent(52, "\r\n                                        <br>");
            }
        }
        else
        {
            __builder.AddMarkupContent(53, "<span class=\"mb-1 small\" style=\"color : green;\">Open 24/7</span>");
        }

        // These five closes end, innermost first, the button area, the column-flex wrapper, the
        // card body, the card and its grid column.
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
    }

            // Closes the outlets row after the last card.
            __builder.CloseElement();
    }
}
