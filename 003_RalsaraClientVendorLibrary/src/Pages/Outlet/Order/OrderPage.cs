/*
 * Renders the outlet order page by hand with RenderTreeBuilder. It reads the outlet, menu,
 * categories and order state from the inherited view model. It always renders the option-selector
 * dialog and captures a reference to it. It then shows a placeholder while the outlet is null, a
 * closed notice when the outlet is not open now, and a message when there is no menu. Otherwise it
 * renders the category navigation, the order-type buttons, one ProductCard per product, and the
 * basket. Each card gets the base view model's SelectProduct and SelectProductAsMealOrSize
 * callbacks, which are how choosing a product reaches the dialog.
 */
using Ralsara.Client.Vendor.Library.Pages.Outlet.Order.Components;
using Ralsara.Client.Vendor.Library.Pages.Outlet.Order.Dialogs;
using Ralsara.Client.Vendor.Library.Shared.Components;
using Ralsara.Client.Vendor.Library.Shared.Components.Basket;
using Ralsara.Client.Vendor.Library.Shared.Components.Placeholders;
using Ralsara.Client.Vendor.Library.Shared.Controls;
using Ralsara.Client.Vendor.Library.Shared.Layouts.LayoutOutlet;
using Ralsara.Shared.Definitions;
using Ralsara.Shared.Domains.Menu.Dtos;
using Ralsara.Shared.Domains.Order.Dtos;
using Ralsara.Shared.Utils.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Ralsara.Client.Vendor.Library.Services.Navigation;

namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Order;

[Layout(typeof(OutletLayout))]
[Route("/{outletfriendlyid}/order")]
public class OrderPage : OrderPageVM
{
    /// <summary>
    /// Each sequence number is tied to a fixed place in this method, and Blazor uses these numbers
    /// to diff renders. Loop bodies reuse the same numbers on every pass.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder =>
        {
            titleBuilder.AddContent(2, "Order | ");
            titleBuilder.AddContent(3, this.VendorService.VendorInfo.VendorName);
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(4, "\r\n\r\n");

        // The dialog is rendered before any early return, so it exists whatever state the outlet
        // and menu are in.
        builder.OpenComponent<DlgProductOptionSelector>(5);
        // The captured instance is stored in ProductOptionSelector once the dialog has rendered.
        // Before that first render the property is not set by this code.
        builder.AddComponentReferenceCapture(6, value => this.ProductOptionSelector = (DlgProductOptionSelector)value);
        builder.CloseComponent();

        // Only the title, the dialog and a placeholder are rendered until Outlet is loaded.
        if (this.Outlet == null)
        {
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "container-max position-relative py-4 py-xl-5");
            builder.OpenComponent<PagePlaceholderComponent>(9);
            builder.CloseComponent();
            builder.CloseElement();
            return;
        }

        // A closed outlet gets a notice, and rendering does not stop there. If the menu exists,
        // the menu is still rendered below the notice.
        if (!this.Outlet.IsOpenNow())
        {
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "container-max position-relative py-4 py-xl-5");
            builder.AddAttribute(12, "style", " background-color:white");

            // If the outlet has no opening at all today, it shows the open times. If it opens
            // later today, it shows the closing-time text from GetClosingTime.
            if (!this.Outlet.IsOpenSometimeToday())
            {
                builder.AddMarkupContent(13, "<h2>We're closed today! </h2>\r\n                <br>\r\n                ");
                builder.AddMarkupContent(14, "<h5>Please check back another day</h5>");
                builder.OpenComponent<OutletOpenTimesComponent>(15);
                builder.AddComponentParameter(16, "OutletIsAlwaysOpen", this.Outlet.IsAlwaysOpen);
                builder.AddComponentParameter(17, "OpenTimes", this.Outlet.GetFormattedOpenTimes());
                builder.CloseComponent();
            }
            else
            {
                builder.AddMarkupContent(18, "<h2>We're closed right now! </h2>\r\n                <br>\r\n                ");
                builder.AddMarkupContent(19, "<h5>But, you can order for later...</h5>");
                builder.OpenElement(20, "span");
                builder.AddAttribute(21, "class", "mb-1 small");
                builder.AddAttribute(22, "style", "color : green;");
                builder.AddContent(23, this.Outlet.GetClosingTime());
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        // If Menu is null, rendering stops here, after any closed notice, and no categories or
        // basket are shown.
        if (this.Menu == null)
        {
            builder.AddMarkupContent(24, "<span>There is no active menu available right now. Please try again later or contact with Outlet!</span>");
            return;
        }

        // Category navigation
        builder.OpenElement(25, "nav");
        builder.AddAttribute(26, "class", "category-nav text-bg-tertiary position-sticky sticky-top");
        builder.OpenElement(27, "div");
        builder.AddAttribute(28, "class", "container-max");
        builder.OpenElement(29, "div");
        builder.AddAttribute(30, "class", "row");
        builder.OpenElement(31, "div");
        builder.AddAttribute(32, "class", "col col-24");
        builder.OpenElement(33, "div");
        builder.AddAttribute(34, "class", "main-carousel category-nav-carousel");

        // Each link points at NavS.Order's result for this outlet with the category Id as its
        // fragment. That fragment matches the id attribute given to each category block below.
        foreach (var category in this.Categories)
        {
            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "carousel-cell");
            builder.OpenComponent<AnchorLinkComponent>(37);
            builder.AddComponentParameter(38, "class", "category-nav-link text-bg-tertiary");
            builder.AddComponentParameter(39, "href", $"{NavS.Order(this.OutletFriendlyId)}#{category.Id}");
            builder.AddAttribute(40, "ChildContent", (RenderFragment)(linkBuilder => linkBuilder.AddContent(41, category.Name)));
            builder.CloseComponent();
            builder.CloseElement();
        }

        // These five closes end, innermost first, the carousel, column, row, container and nav
        // that were opened above.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // Products
        builder.OpenElement(42, "div");
        builder.AddAttribute(43, "class", "container-max position-relative pb-4 pb-xl-5 pt-3 pt-xl-4");
        builder.OpenElement(44, "div");
        builder.AddAttribute(45, "class", "products");
        builder.OpenElement(46, "div");
        builder.AddAttribute(47, "class", "row align-items-start");
        builder.OpenElement(48, "div");
        builder.AddAttribute(49, "class", "col col-24 col-lg-16 col-xl-18 col-xxl-19 pb-6");

        builder.OpenElement(51, "div");
        builder.OpenComponent<OrderingForLocation>(52);
        builder.AddComponentParameter(53, "Outlet", this.Outlet);
        builder.AddComponentParameter(54, "Outlets", this.OutletSelection);
        builder.CloseComponent();
        builder.AddMarkupContent(55, "\r\n                                \r\n                                ");

        builder.OpenElement(56, "div");
        builder.AddAttribute(57, "class", "btn-group");
        builder.AddAttribute(58, "role", "group");
        builder.AddAttribute(59, "aria-label", "Order for");

        // Only Delivery and Collection can produce a button, and only when the matching
        // availability check passes. Any other item, or an unavailable type, is skipped. The type
        // currently set on the order gets btn-tertiary and the others get btn-light.
        foreach (var orderType in OrderTypeDefinitions.Items)
        {
            string buttonCss = "";
            bool isAvailable = false;

            if (orderType == OrderTypeDefinitions.Delivery)
            {
                if (this.IsDeliveryAvailableNow(this.Outlet))
                {
                    isAvailable = true;
                    buttonCss = this.OrderService.Order.OrderType == orderType ? "btn-tertiary" : "btn-light";
                }
            }
            else if (orderType == OrderTypeDefinitions.Collection && this.IsCollectionAvailableNow(this.Outlet))
            {
                isAvailable = true;
                buttonCss = this.OrderService.Order.OrderType == orderType ? "btn-tertiary" : "btn-light";
            }

            if (!isAvailable)
            {
                continue;
            }

            builder.OpenElement(60, "button");
            builder.AddAttribute(61, "class", "btn " + buttonCss + " d-flex justify-content-center align-items-center w-100");
            builder.AddAttribute(62, "type", "button");
            // The lambda captures the loop variable orderType. C# foreach gives each pass its own
            // variable, so each button selects its own type.
            builder.AddAttribute(64, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => this.SelectOrderType(orderType)));
            builder.OpenElement(65, "span");
            builder.AddContent(66, orderType.Name);
            builder.CloseElement();
            builder.AddMarkupContent(67, "\r\n                                                ");
            builder.OpenComponent<BootstrapIcon>(68);
            builder.AddComponentParameter(69, "Css", "ms-2");
            builder.AddComponentParameter(70, "Icon", orderType.IconName);
            builder.CloseComponent();
            builder.CloseElement();
        }

        // These two closes end the button group and the wrapper div opened before
        // OrderingForLocation.
        builder.CloseElement();
        builder.CloseElement();

        // If a menu has no categories, this message is shown instead of the product list. The
        // category navigation above is then just empty.
        if (this.Categories.Count == 0)
        {
            builder.AddMarkupContent(71, "<p>Sorry, there are no products currently available in this menu.</p>");
        }
        else
        {
            foreach (var category in this.Categories)
            {
                builder.OpenElement(72, "div");
                builder.AddAttribute(73, "class", "category pt-6");
                builder.AddAttribute(74, "id", category.Id);
                builder.OpenElement(75, "h2");
                builder.AddAttribute(76, "class", "h4");
                builder.OpenElement(77, "span");
                builder.AddAttribute(78, "class", "d-inline-block border-bottom border-2 border-tertiary");
                builder.AddContent(79, category.Name);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(80, "\r\n\r\n                                        <br>\r\n                                        \r\n                                        ");
                builder.OpenElement(81, "p");
                builder.AddAttribute(82, "class", "mb-2");
                builder.OpenElement(83, "span");
                builder.AddAttribute(84, "class", "d-inline-block ");
                // Casting to MarkupString makes Blazor insert the description as raw HTML instead
                // of encoding it as text.
                builder.AddContent(85, (MarkupString)category.Description);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(86, "\r\n\r\n                                        ");
                builder.OpenElement(87, "div");
                builder.AddAttribute(88, "class", "row product-row row-cols-2 row-cols-sm-2 row-cols-md-3 row-cols-xl-4 row-cols-xxl-5 align-items-stretch justify-content-center");

                foreach (var product in category.Products)
                {
                    builder.OpenComponent<ProductCard>(89);
                    builder.AddComponentParameter(90, "VendorService", this.VendorService);
                    builder.AddComponentParameter(91, "VendorImageService", this.VendorImageService);
                    builder.AddComponentParameter(92, "Category", category);
                    builder.AddComponentParameter(93, "Product", product);
                    // The cards get these two methods as delegates, so a click on a card runs the
                    // page's own SelectProduct or SelectProductAsMealOrSize. One is for the plain
                    // product and the other for a chosen meal or size.
                    builder.AddComponentParameter(94, "SelectProduct", new Action<CategoryDto, ProductDto>(this.SelectProduct));
                    builder.AddComponentParameter(95, "SelectProductAsMealOrSize", new Action<CategoryDto, ProductDto, MealOrSizeGroupDto>(this.SelectProductAsMealOrSize));
                    builder.CloseComponent();
                }

                // These two closes end the product row and the category block.
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        // This closes the product column. The basket column opened next sits beside it in the same
        // row.
        builder.CloseElement();
        builder.AddMarkupContent(96, "\r\n                    \r\n                    ");

        // Basket
        builder.OpenElement(97, "div");
        // The inline basket is hidden below the lg breakpoint. The sticky trigger that follows is
        // visible only below it.
        builder.AddAttribute(98, "class", "basket col col-lg-8 col-xl-6 col-xxl-5 d-none d-lg-block position-sticky");
        builder.OpenComponent<Basket>(99);
        builder.AddComponentParameter(100, "MaxHeight", "70vh");
        builder.AddComponentParameter(101, "Kind", BasketKind.Order);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(102, "\r\n\r\n                    ");

        builder.OpenElement(103, "div");
        builder.AddAttribute(104, "class", "basket-trigger d-flex flex-column align-items-stretch sticky-bottom bg-opacity-50 p-3 d-lg-none");
        builder.OpenElement(105, "button");
        builder.AddAttribute(106, "class", "btn btn-secondary btn-lg d-flex justify-content-between align-items-center");
        builder.AddAttribute(107, "type", "button");
        // The button has no Blazor handler. It uses Bootstrap's data attributes to toggle the
        // element with id basket-modal.
        builder.AddAttribute(108, "data-bs-toggle", "modal");
        builder.AddAttribute(109, "data-bs-target", "#basket-modal");
        builder.OpenElement(110, "span");
        builder.AddAttribute(111, "class", "fs-6");
        // The count is the number of entries in SelectedProducts and does not add up their
        // quantities.
        builder.AddContent(112, this.OrderService.Order.SelectedProducts.Count);
        builder.CloseElement();
        builder.AddMarkupContent(113, "\r\n                            ");
        builder.OpenElement(114, "span");
        builder.AddContent(115, "My Basket ");
        builder.OpenComponent<BootstrapIcon>(116);
        builder.AddComponentParameter(117, "Css", "");
        builder.AddComponentParameter(118, "Icon", "cart4");
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(119, "\r\n                            ");
        builder.OpenElement(120, "span");
        builder.AddAttribute(121, "class", "fs-6");
        // The total shown is the order's ProductTotal, formatted by AsPound.
        builder.AddContent(122, this.OrderService.Order.ProductTotal.AsPound());
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // These three closes end the row, the products div and the outer container that wrap both
        // the product column and the basket.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
