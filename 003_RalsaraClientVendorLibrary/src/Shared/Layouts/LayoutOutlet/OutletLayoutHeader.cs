/*
 * Builds the outlet layout's header by hand on a render tree. It holds a brand logo linking home,
 * a user widget, a basket button, and a Bootstrap offcanvas navigation panel opened by a toggler
 * button. The panel always lists Home, Order and Contact, plus a My Account item for small
 * screens. About Us, Franchise and Gallery appear only when VendorService.VendorInfo enables those
 * custom pages. Order and Contact go through the base class's navigation handlers and build their
 * targets from OutletFriendlyId.
 */
using Ralsara.Client.Vendor.Library.Services.Navigation;
using Ralsara.Client.Vendor.Library.Shared.Components;
using Ralsara.Client.Vendor.Library.Shared.Components.Basket;
using Ralsara.Client.Vendor.Library.Shared.Controls;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;

namespace Ralsara.Client.Vendor.Library.Shared.Layouts.LayoutOutlet
{
    public class OutletLayoutHeader : OutletLayoutHeaderVM
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // One class string is shared by every link in the navigation list.
            var linkCss = "nav-link fs-5 fw-bold link-header-index-trim link-underlined text-uppercase";

            // Sequence numbers are fixed literals that Blazor uses to match frames across renders.
            // Each conditional link below has its own range, so its presence or absence diffs
            // cleanly.
            builder.OpenElement(0, "header");
            builder.AddAttribute(1, "class", "header text-bg-header p-2 p-md-3");
            builder.OpenElement(2, "nav");
            builder.AddAttribute(3, "class", "navbar navbar-expand-md h-100");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "container-max flex-nowrap h-100 justify-content-md-end px-0");

            // The order-* classes reorder the brand, the user and basket group, and the toggler
            // group by breakpoint. Below md the toggler comes first and the brand second; from md
            // up the brand leads.
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "navbar-brand h-100 me-md-auto order-1 order-md-0");
            builder.OpenElement(8, "a");
            builder.AddAttribute(9, "class", "link-header-trim");
            builder.AddAttribute(10, "href", NavS.Index);
            builder.OpenElement(11, "img");
            builder.AddAttribute(12, "alt", "Example Restaurant");
            builder.AddAttribute(13, "class", "navbar-brand-img mh-100 mw-100");
            // The header logo is inlined as a PNG data URI from the base64 string in
            // VendorService.VendorImageService.
            builder.AddAttribute(14, "src", "data:image/png; base64, " + VendorService.VendorImageService.HeaderLogoBase64);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(15, "\r\n\t\t\t");
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "d-flex align-items-center ms-md-3 order-2");
            // d-none d-md-block hides the user widget below the md breakpoint. The My Account item
            // further down, marked d-md-none, covers small screens instead.
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "d-none d-md-block");
            builder.OpenComponent<UserWidgetComponent>(20);
            builder.AddComponentParameter(21, "LinkClass", "link-header-trim");
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(22, "\r\n\t\t\t\t");
            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "ms-md-3");
            // The basket button gets the header's trim link class through its LinkCss parameter,
            // as the user widget does through LinkClass.
            builder.OpenComponent<BasketDialogTriggerButton>(25);
            builder.AddComponentParameter(26, "LinkCss", "link-header-trim");
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(27, "\r\n\t\t\t");
            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "d-flex order-0 order-md-1");
            // Bootstrap's data-bs-toggle and data-bs-target open the element whose id is
            // offcanvasNavbar. That id is set on the panel below, so renaming one requires
            // renaming the other.
            builder.OpenElement(30, "button");
            builder.AddAttribute(31, "class", "navbar-toggler text-header-trim border-3 border-header-trim fs-2 p-0 me-auto me-md-0");
            builder.AddAttribute(32, "type", "button");
            builder.AddAttribute(33, "data-bs-toggle", "offcanvas");
            builder.AddAttribute(34, "data-bs-target", "#offcanvasNavbar");
            builder.AddAttribute(35, "aria-controls", "offcanvasNavbar");
            builder.OpenComponent<BootstrapIcon>(36);
            builder.AddComponentParameter(37, "Icon", "list");
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(38, "\r\n\t\t\t\t");
            // tabindex -1 keeps the panel out of the tab order while still letting it receive
            // focus from script.
            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "class", "offcanvas offcanvas-start order-1 flex-md-grow-0");
            builder.AddAttribute(41, "tabindex", "-1");
            builder.AddAttribute(42, "id", "offcanvasNavbar");
            builder.AddAttribute(43, "aria-labelledby", "offcanvasNavbarLabel");
            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "class", "offcanvas-header text-bg-header");
            // data-bs-dismiss="offcanvas" lets this button close the panel.
            builder.OpenElement(46, "button");
            builder.AddAttribute(47, "type", "button");
            builder.AddAttribute(48, "class", "btn btn-header-trim align-items-center d-flex fs-2 justify-content-center");
            builder.AddAttribute(49, "data-bs-dismiss", "offcanvas");
            builder.AddAttribute(50, "aria-label", "Close");
            builder.OpenComponent<BootstrapIcon>(51);
            builder.AddComponentParameter(52, "Icon", "x-lg");
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(53, "\r\n\t\t\t\t\t");
            builder.OpenElement(54, "div");
            // The panel body uses the same text-bg-header class as the panel header and the header
            // itself.
            builder.AddAttribute(55, "class", "offcanvas-body text-bg-header");
            builder.OpenElement(56, "ul");
            builder.AddAttribute(57, "class", "navbar-nav align-items-center justify-content-center flex-grow-1");

            // Each item carries data-bs-dismiss, so choosing a link also closes the offcanvas
            // panel.
            builder.OpenElement(58, "li");
            builder.AddAttribute(59, "class", "nav-item");
            builder.AddAttribute(60, "data-bs-dismiss", "offcanvas");
            builder.OpenComponent<NavLink>(61);
            builder.AddComponentParameter(62, "class", linkCss);
            builder.AddComponentParameter(63, "href", NavS.Index);
            // Home is a plain NavLink with no click handler; its href is NavS.Index, the same
            // target as the logo.
            builder.AddAttribute(64, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(65, "Home")));
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(66, "\r\n                            ");
            builder.OpenElement(67, "li");
            builder.AddAttribute(68, "class", "nav-item");
            builder.AddAttribute(69, "data-bs-dismiss", "offcanvas");
            // Order is handled by the base class's NavigateToOrderPage on the item's onclick. The
            // NavLink's href is built from OutletFriendlyId through NavS.Order.
            builder.AddAttribute(70, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NavigateToOrderPage));
            builder.OpenComponent<NavLink>(71);
            builder.AddComponentParameter(72, "class", linkCss);
            builder.AddComponentParameter(73, "href", NavS.Order(OutletFriendlyId));
            builder.AddEventPreventDefaultAttribute(74, "onclick", true);
            builder.AddAttribute(75, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(76, "Order")));
            builder.CloseComponent();
            builder.CloseElement();

            // The flag is a nullable bool compared with true, so a null VendorService, a null
            // VendorInfo or false all leave the About Us link out.
            if (VendorService?.VendorInfo?.CustomPageAboutUsIsEnabled == true)
            {
                builder.OpenElement(77, "li");
                builder.AddAttribute(78, "class", "nav-item");
                builder.AddAttribute(79, "data-bs-dismiss", "offcanvas");
                builder.OpenComponent<NavLink>(80);
                builder.AddComponentParameter(81, "class", linkCss);
                builder.AddComponentParameter(82, "href", NavS.AboutUs);
                builder.AddAttribute(83, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(84, "About Us")));
                builder.CloseComponent();
                builder.CloseElement();
            }

            // Franchise follows the same rule with its own flag and sequence range.
            if (VendorService?.VendorInfo?.CustomPageFranchiseIsEnabled == true)
            {
                builder.OpenElement(85, "li");
                builder.AddAttribute(86, "class", "nav-item");
                builder.AddAttribute(87, "data-bs-dismiss", "offcanvas");
                builder.OpenComponent<NavLink>(88);
                builder.AddComponentParameter(89, "class", linkCss);
                builder.AddComponentParameter(90, "href", NavS.Franchise);
                builder.AddAttribute(91, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(92, "Franchise")));
                builder.CloseComponent();
                builder.CloseElement();
            }

            // Gallery works the same way; when all three flags are off, the list goes straight
            // from Order to Contact.
            if (VendorService?.VendorInfo?.CustomPageGalleryIsEnabled == true)
            {
                builder.OpenElement(93, "li");
                builder.AddAttribute(94, "class", "nav-item");
                builder.AddAttribute(95, "data-bs-dismiss", "offcanvas");
                builder.OpenComponent<NavLink>(96);
                builder.AddComponentParameter(97, "class", linkCss);
                builder.AddComponentParameter(98, "href", NavS.Gallery);
                builder.AddAttribute(99, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(100, "Gallery")));
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.OpenElement(101, "li");
            builder.AddAttribute(102, "class", "nav-item");
            builder.AddAttribute(103, "data-bs-dismiss", "offcanvas");
            // Contact mirrors Order, using NavigateToContactPage and NavS.Contact with the same
            // friendly id.
            builder.AddAttribute(104, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NavigateToContactPage));
            builder.OpenComponent<NavLink>(105);
            builder.AddComponentParameter(106, "class", linkCss);
            builder.AddComponentParameter(107, "href", NavS.Contact(OutletFriendlyId));
            builder.AddEventPreventDefaultAttribute(108, "onclick", true);
            builder.AddAttribute(109, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(110, "Contact")));
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(111, "\r\n\t\t\t\t\t\t\t");
            builder.OpenElement(112, "li");
            // d-md-none shows this item only below md, standing in for the hidden user widget.
            builder.AddAttribute(113, "class", "nav-item d-md-none");
            builder.AddAttribute(114, "data-bs-dismiss", "offcanvas");
            builder.OpenComponent<NavLink>(115);
            builder.AddComponentParameter(116, "class", linkCss);
            builder.AddComponentParameter(117, "href", NavS.Account);
            // The child fragment renders the person icon followed by the text, both inside the
            // NavLink.
            builder.AddAttribute(118, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.OpenComponent<BootstrapIcon>(119);
                childBuilder.AddComponentParameter(120, "Icon", "person-circle");
                childBuilder.CloseComponent();
                childBuilder.AddContent(121, " My Account");
            }));
            builder.CloseComponent();
            builder.CloseElement();

            // These seven closes unwind, in order, the ul, offcanvas body, offcanvas panel,
            // toggler group, container div, nav and header. Each matches the latest open element,
            // so the count must follow the nesting above.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
