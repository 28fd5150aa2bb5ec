/*
 * Renders an outlet finder whose form depends on how many outlets the base view model holds. It
 * renders nothing when Outlets is null and a single "Order here" link to NavS.Choice when there
 * are one or none. Otherwise it renders a search form plus an "All locations" dropdown. The search
 * part reads OutletSearchStatus and FilteredOutlets to decide what appears under the input, while
 * the dropdown lists every outlet regardless of any search. Both lists share BuildOutletItem and
 * the same five-then-"Show all" cut-off, each controlled by its own flag, ShowAllOutletResults or
 * ShowAllOutletLocations. Each build method closes every element it opens, so the helpers can be
 * called in the middle of a tree.
 */
using Blazored.LocalStorage;
using Ralsara.Client.Vendor.Library.Services.Navigation;
using Ralsara.Client.Vendor.Library.Shared.Controls;
using Ralsara.Shared.Domains.Outlet.Dtos;
using Ralsara.Shared.Utils;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

namespace Ralsara.Client.Vendor.Library.Shared.Components
{
	public class OutletSearchComponent : OutletSearchComponentVM
	{
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// A null list renders nothing, but an empty list does not stop here: it falls through
			// to the "Order here" link at the end.
			if (Outlets == null)
				return;

			if (Outlets.Count > 1)
			{
				builder.OpenElement(0, "div");
				builder.AddAttribute(1, "class", "outlet-search-outer align-self-stretch order-3");
				builder.OpenElement(2, "div");
				builder.AddAttribute(3, "class", "outlet-search-inner container-sm");
				builder.OpenElement(4, "div");
				builder.AddAttribute(5, "class", "d-flex flex-column");

				builder.OpenElement(6, "div");
				builder.AddAttribute(7, "class", "outlet-search-heading px-1 py-0");
				builder.OpenElement(8, "h6");
				builder.AddAttribute(9, "class", "outlet-search-heading d-inline-block text-white mb-0");
				builder.OpenComponent<BootstrapIcon>(10);
				builder.AddComponentParameter(11, "Icon", "geo-alt");
				builder.CloseComponent();
				builder.AddMarkupContent(12, " Find Your Nearest ");
				builder.CloseElement();
				builder.CloseElement();

				// EditForm invokes OnValidSubmit only after validation succeeds. Here that means
				// the data annotations on OutletSearchFormClass, checked by the
				// DataAnnotationsValidator that BuildSearchForm places first inside the form.
				builder.OpenComponent<EditForm>(14);
				builder.AddComponentParameter(15, "Model", OutletSearchFormClass);
				builder.AddComponentParameter(16, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, OnValidSubmit));
				// EditForm hands its own builder to the child content when it renders, and
				// BuildSearchForm writes into that builder rather than the outer one. This places
				// the search markup inside the rendered form element, so the submit button below
				// submits it.
				builder.AddComponentParameter(17, "ChildContent", (RenderFragment<EditContext>)(context => form => BuildSearchForm(form)));
				builder.CloseComponent();

				builder.CloseElement();
				builder.CloseElement();
				builder.CloseElement();
				return;
			}

			// Reached when Outlets holds zero or one entry. The link is a plain href, so no
			// handler in this component runs on click.
			builder.OpenElement(175, "div");
			builder.AddAttribute(176, "class", "align-self-stretch d-flex flex-column order-3");
			builder.OpenElement(177, "a");
			builder.AddAttribute(178, "class", "btn btn-primary btn-lg rounded-0 fs-2 ls-3 ls-md-4 px-3 py-3 text-uppercase");
			builder.AddAttribute(179, "href", NavS.Choice);
			builder.AddContent(180, "Order here");
			builder.CloseElement();
			builder.CloseElement();
		}

		private void BuildSearchForm(RenderTreeBuilder builder)
		{
			builder.OpenComponent<DataAnnotationsValidator>(18);
			builder.CloseComponent();

			// Whitespace-only text counts as empty, so typing only spaces does not add the
			// with-results modifier class.
			var hasSearchText = !string.IsNullOrWhiteSpace(OutletSearchFormClass.OutletSearchText);

			builder.OpenElement(20, "div");
			builder.AddAttribute(21, "class", "outlet-search-search position-relative");
			builder.OpenElement(22, "div");
			builder.AddAttribute(23, "class", $"outlet-search-form {(hasSearchText ? "outlet-search-form--with-results" : "")} container");
			builder.OpenElement(24, "div");
			builder.AddAttribute(25, "class", "row");
			builder.OpenElement(26, "div");
			builder.AddAttribute(27, "class", "outlet-search-col col d-flex justify-content-between rounded-5 p-1");

			builder.OpenElement(28, "div");
			builder.AddAttribute(29, "class", "col ps-2 pe-0");
			builder.OpenElement(30, "div");
			builder.AddAttribute(31, "class", "form-floating");
			builder.OpenComponent<InputText>(32);
			builder.AddComponentParameter(33, "class", "outlet-search-search-field form-control bg-transparent border-0");
			builder.AddComponentParameter(34, "id", "outlet-search");
			builder.AddComponentParameter(35, "placeholder", "London");
			// InputText has no parameters named onkeydown, class, id or placeholder, so they pass
			// through its unmatched-attribute capture onto the rendered input. The keydown handler
			// fires on every key press. ValueChanged below fires only when the input's change
			// event commits the text, so during a keydown OutletSearchText can still hold the
			// previously committed value.
			builder.AddComponentParameter(36, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, OutletSearchTextChanged));
			builder.AddComponentParameter(37, "Value", OutletSearchFormClass.OutletSearchText);
			builder.AddComponentParameter(38, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { OutletSearchFormClass.OutletSearchText = value; }));
			// InputBase requires ValueExpression and throws on render without it. It identifies
			// OutletSearchText as the field, which is how validation state and messages are tied
			// to this input.
			builder.AddComponentParameter(39, "ValueExpression", (Expression<Func<string>>)(() => OutletSearchFormClass.OutletSearchText));
			builder.CloseComponent();
			builder.AddMarkupContent(41, "<label for=\"outlet-search\" class=\"text-black\">Postcode or location</label>");
			builder.CloseElement();
			builder.CloseElement();

			builder.OpenElement(43, "div");
			builder.AddAttribute(44, "class", "col col-auto");
			builder.OpenElement(45, "button");
			builder.AddAttribute(46, "class", "btn btn-lg btn-secondary rounded-5 h-100");
			// As the form's submit button, it also lets Enter in the text input submit the
			// enclosing EditForm.
			builder.AddAttribute(47, "type", "submit");
			builder.OpenComponent<BootstrapIcon>(48);
			builder.AddComponentParameter(49, "Icon", "search");
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseElement();

			// The status "none" hides the results panel entirely; any other status opens it, and
			// BuildSearchResults decides the contents. The panel is emitted inside the rounded
			// search column, so it sits directly beneath the input and button.
			if (OutletSearchStatus != "none")
				BuildSearchResults(builder);

			builder.CloseElement();
			builder.CloseElement();

			// Emitted after the row closes but still inside outlet-search-form, so the dropdown
			// appears below the search row whatever the status is.
			BuildLocationsDropdown(builder);

			builder.CloseElement();
			builder.CloseElement();
		}

		/// <summary>
		/// Fills the results panel according to OutletSearchStatus. "searching" shows one
		/// placeholder row, and "searched" shows either a no-results row or a header followed by
		/// the outlet rows. Any other value that is not "none" leaves the list empty. The four
		/// wrappers opened here are closed at the bottom whichever branch runs.
		/// </summary>
		private void BuildSearchResults(RenderTreeBuilder builder)
		{
			builder.OpenElement(50, "div");
			builder.AddAttribute(51, "class", "outlet-search-results mt-1 mx-3 rounded overflow-hidden");
			builder.OpenElement(52, "div");
			builder.AddAttribute(53, "class", "row");
			builder.OpenElement(54, "div");
			builder.AddAttribute(55, "class", "col");
			builder.OpenElement(56, "ul");
			builder.AddAttribute(57, "class", "list-group");

			if (OutletSearchStatus == "searching")
				builder.AddMarkupContent(58, "<li class=\"list-group-item text-start fw-bold\">Searching</li>");

			if (OutletSearchStatus == "searched")
			{
				// A null FilteredOutlets is handled the same way as an empty one.
				if (FilteredOutlets == null || FilteredOutlets.Count < 1)
				{
					builder.OpenElement(59, "li");
					builder.AddAttribute(60, "class", "list-group-item text-start");
					builder.OpenElement(61, "div");
					builder.AddAttribute(62, "class", "d-flex align-items-center justify-content-between");
					builder.AddMarkupContent(63, "<span class=\"fs-7 fw-bold\">No locations near you =(</span>");
					builder.OpenElement(64, "div");
					builder.AddAttribute(65, "class", "cursor-pointer");
					builder.AddAttribute(66, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OutletResultsCloseOnClick));
					builder.OpenComponent<BootstrapIcon>(67);
					builder.AddComponentParameter(68, "Icon", "x");
					builder.CloseComponent();
					builder.CloseElement();
					builder.CloseElement();
					builder.CloseElement();
				}
				else
				{
					builder.OpenElement(69, "li");
					builder.AddAttribute(70, "class", "list-group-item text-start");
					builder.OpenElement(71, "div");
					builder.AddAttribute(72, "class", "d-flex align-items-center justify-content-between");
					builder.OpenElement(73, "span");
					builder.AddAttribute(74, "class", "fs-7");
					builder.AddMarkupContent(75, " Showing ");
					builder.OpenElement(76, "span");
					builder.AddAttribute(77, "class", "fw-bold");
					// The count is capped at "5+" while the list is collapsed. For example, 8
					// matches show "5+ results" until ShowAllOutletResults is true, then "8
					// results". A single match shows "1 result", because the plural needs more
					// than one.
					builder.AddContent(78, !ShowAllOutletResults && FilteredOutlets.Count > 5 ? "5+" : FilteredOutlets.Count.ToString());
					builder.AddContent(79, " ");
					builder.AddContent(80, FilteredOutlets.Count > 1 ? "results" : "result");
					builder.CloseElement();
					builder.CloseElement();
					builder.OpenElement(82, "div");
					builder.AddAttribute(83, "class", "cursor-pointer");
					builder.AddAttribute(84, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OutletResultsCloseOnClick));
					builder.OpenComponent<BootstrapIcon>(85);
					builder.AddComponentParameter(86, "Icon", "x");
					builder.CloseComponent();
					builder.CloseElement();
					builder.CloseElement();
					builder.CloseElement();

					// index is incremented before it is used, so it is 1-based and index 6 is the
					// sixth outlet.
					var index = 0;
					foreach (var outlet in FilteredOutlets)
					{
						index++;
						var isOpen = outlet.IsOpenNow();

						// While the list is collapsed, the "Show all" row is emitted just before
						// the sixth outlet. That outlet and every later one are still rendered,
						// but with hidden set to true, which adds d-none. With 8 matches, rows 1
						// to 5 show, then "Show all", then rows 6 to 8 stay hidden. With five or
						// fewer matches, the "Show all" row never appears.
						if (!ShowAllOutletResults && index == 6)
						{
							builder.OpenElement(87, "li");
							builder.AddAttribute(88, "class", "list-group-item cursor-pointer");
							builder.AddAttribute(89, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowAllOutletResultsOnClick));
							builder.AddMarkupContent(90, "<div class=\"row\"><div class=\"col\"><span class=\"text-primary fw-bold fs-7\">Show all</span></div></div>");
							builder.CloseElement();
						}

						// Distance appears only when OutletSearchType is "postcode".
						BuildOutletItem(builder, outlet, isOpen, index > 5 && !ShowAllOutletResults, OutletSearchType == "postcode");
					}
				}
			}

			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		}

		/// <summary>
		/// Builds a Bootstrap dropdown listing every outlet in Outlets, independent of any search.
		/// It opens six nested elements and closes all of them at the end.
		/// </summary>
		private void BuildLocationsDropdown(RenderTreeBuilder builder)
		{
			builder.OpenElement(122, "div");
			builder.AddAttribute(123, "class", "row justify-content-center pt-3");
			builder.OpenElement(124, "div");
			builder.AddAttribute(125, "class", "col");
			builder.OpenElement(126, "div");
			builder.AddAttribute(127, "class", "outlet-search-locations dropdown-center");
			// The toggle is plain markup driven by Bootstrap's dropdown script, not by Blazor.
			// data-bs-auto-close="outside" keeps the menu open while its rows, including "Show
			// all", are clicked.
			builder.AddMarkupContent(128, "<button class=\"btn btn-sm btn-outline-light rounded-5 dropdown-toggle\" type=\"button\" data-bs-toggle=\"dropdown\" data-bs-auto-close=\"outside\" aria-expanded=\"false\">All locations</button>");
			builder.OpenElement(129, "ul");
			builder.AddAttribute(130, "class", "dropdown-menu w-100 rounded");
			builder.OpenElement(131, "li");
			builder.AddAttribute(132, "class", "dropdown-item");
			builder.OpenElement(133, "ul");
			builder.AddAttribute(134, "class", "list-group");

			builder.OpenElement(135, "li");
			builder.AddAttribute(136, "class", "list-group-item text-start");
			builder.OpenElement(137, "span");
			builder.AddAttribute(138, "class", "fs-7");
			builder.AddMarkupContent(139, " Showing ");
			builder.OpenElement(140, "span");
			builder.AddAttribute(141, "class", "fw-bold");
			// Uses the same "5+" capping as the results header, but controlled by
			// ShowAllOutletLocations.
			builder.AddContent(142, !ShowAllOutletLocations && Outlets.Count > 5 ? "5+" : Outlets.Count.ToString());
			builder.AddContent(143, " locations");
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();

			var index = 0;
			foreach (var outlet in Outlets)
			{
				index++;
				var isOpen = outlet.IsOpenNow();

				if (!ShowAllOutletLocations && index == 6)
				{
					builder.OpenElement(144, "li");
					builder.AddAttribute(145, "class", "list-group-item cursor-pointer");
					builder.AddAttribute(146, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowAllOutletLocationsOnClick));
					builder.AddMarkupContent(147, "<div class=\"row\"><div class=\"col text-center\"><span class=\"text-primary fw-bold fs-7\">Show all</span></div></div>");
					builder.CloseElement();
				}

				// Distance is always off in this list.
				BuildOutletItem(builder, outlet, isOpen, index > 5 && !ShowAllOutletLocations, false);
			}

			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		}

		/// <summary>
		/// Renders one outlet row for either list. Every row gets the SelectOutlet click handler
		/// whether it is open or closed; isOpen changes only the styling, the status text and the
		/// button label. A hidden row stays in the DOM under d-none. The literal sequence numbers
		/// are reused for every row, as Blazor expects for loop bodies.
		/// </summary>
		private void BuildOutletItem(RenderTreeBuilder builder, OutletDto outlet, bool isOpen, bool hidden, bool showDistance)
		{
			builder.OpenElement(91, "li");
			builder.AddAttribute(92, "class", $"list-group-item text-start {(isOpen ? "cursor-pointer" : "text-muted")} {(hidden ? "d-none" : "")}");
			// The lambda captures the outlet parameter, so each row selects the outlet it
			// displays. The Order buttons below have no handler of their own, and their clicks
			// reach this one by bubbling.
			builder.AddAttribute(93, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { SelectOutlet(outlet); }));
			builder.OpenElement(94, "div");
			builder.AddAttribute(95, "class", "row align-items-center");

			builder.OpenElement(96, "div");
			builder.AddAttribute(97, "class", "col col-auto");
			builder.OpenComponent<BootstrapIcon>(98);
			builder.AddComponentParameter(99, "Css", "text-primary");
			builder.AddComponentParameter(100, "Icon", "shop-window");
			builder.CloseComponent();
			builder.CloseElement();

			builder.OpenElement(102, "div");
			builder.AddAttribute(103, "class", "col");
			builder.OpenElement(104, "span");
			builder.AddAttribute(105, "class", "d-block fw-bold");
			builder.AddContent(106, outlet.Name);
			builder.CloseElement();

			if (showDistance)
			{
				builder.OpenElement(107, "span");
				builder.AddAttribute(108, "class", "d-block fs-7");
				// Formats the distance to one decimal place; for example, 3.46 becomes "3.5 miles
				// away".
				builder.AddContent(109, $"{outlet.Distance:0.0} miles away");
				builder.CloseElement();
			}

			if (isOpen)
			{
				builder.AddMarkupContent(110, "<span class=\"d-block fw-bold fs-7 text-success\">Open</span>");
			}
			else
			{
				builder.AddMarkupContent(111, "<span class=\"d-block fs-7 text-danger\">Closed</span>");
				builder.OpenElement(112, "span");
				builder.AddAttribute(113, "class", "mb-1 small");
				builder.AddAttribute(114, "style", "color : green;");
				builder.AddContent(115, outlet.GetClosingTime());
				builder.CloseElement();
			}
			builder.CloseElement();

			builder.OpenElement(117, "div");
			builder.AddAttribute(118, "class", "col col-auto");
			builder.AddMarkupContent(119, isOpen
				? "<button class=\"btn btn-sm btn-primary\" type=\"button\">Order</button>"
				: "<button class=\"btn btn-sm btn-primary\" type=\"button\">Closed - view menu</button>");
			builder.CloseElement();

			builder.CloseElement();
			builder.CloseElement();
		}
	}
}
