/*
 * Builds the outlet layout's footer by hand on a render tree. The footer has a centred row of five
 * links, an outlet block, then the footer logo, credit and client version. The outlet block shows
 * the address, opening times, phone and email, and appears only when Outlet is set. Home, Privacy
 * and Terms are plain NavLinks to fixed NavS targets. Order and Contact pass the outlet's
 * FriendlyId to NavS and call the base class's NavigateToOrderPage and NavigateToContactPage
 * handlers. Data come from the inherited Outlet and from VendorService, whose image service
 * supplies the logo.
 */
using Ralsara.Client.Vendor.Library.Services.Navigation;
using Ralsara.Client.Vendor.Library.Shared.Components;
using Ralsara.Client.Vendor.Library.Shared.Controls;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;

namespace Ralsara.Client.Vendor.Library.Shared.Layouts.LayoutOutlet
{
    public class OutletLayoutFooter : OutletLayoutFooterVM
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // One class string is shared by all five footer links so they look alike; change it
            // here rather than per link.
            var linkCss = "nav-link link-footer-trim link-underlined fw-bold";

            // Every sequence number passed to the builder is a fixed literal. Blazor's diffing
            // matches frames between renders by these numbers, so they must stay unique within
            // this method and must not be computed at run time.
            builder.OpenElement(0, "footer");
            builder.AddAttribute(1, "class", "footer text-bg-footer text-uppercase py-3");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "container-max");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row my-5");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "col");
            builder.OpenElement(8, "nav");
            builder.AddAttribute(9, "class", "nav");
            builder.OpenElement(10, "ul");
            builder.AddAttribute(11, "class", "nav-items d-flex flex-wrap justify-content-center list-unstyled mx-auto");

            // Home has no click handler: the NavLink goes straight to NavS.Index.
            builder.OpenElement(12, "li");
            builder.AddAttribute(13, "class", "nav-item");
            builder.OpenComponent<NavLink>(14);
            builder.AddComponentParameter(15, "class", linkCss);
            builder.AddComponentParameter(16, "title", "Home");
            builder.AddComponentParameter(17, "href", NavS.Index);
            builder.AddAttribute(18, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(19, "Home")));
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(20, "\r\n\t\t\t\t\t\t");
            // Order calls the base class's NavigateToOrderPage from the list item's onclick, so a
            // click inside the item reaches that handler.
            builder.OpenElement(21, "li");
            builder.AddAttribute(22, "class", "nav-item");
            builder.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NavigateToOrderPage));
            builder.OpenComponent<NavLink>(24);
            builder.AddComponentParameter(25, "class", linkCss);
            builder.AddComponentParameter(26, "title", "Order");
            // Outlet?.FriendlyId passes null to NavS.Order when Outlet is null, so the link still
            // renders in that case.
            builder.AddComponentParameter(27, "href", NavS.Order(Outlet?.FriendlyId));
            builder.AddEventPreventDefaultAttribute(28, "onclick", true);
            builder.AddAttribute(29, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(30, "Order")));
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(31, "\r\n\t\t\t\t\t\t");
            builder.OpenElement(32, "li");
            builder.AddAttribute(33, "class", "nav-item");
            // Contact follows the same pattern as Order, with its own handler and NavS.Contact.
            builder.AddAttribute(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NavigateToContactPage));
            builder.OpenComponent<NavLink>(35);
            builder.AddComponentParameter(36, "class", linkCss);
            builder.AddComponentParameter(37, "title", "Contact");
            builder.AddComponentParameter(38, "href", NavS.Contact(Outlet?.FriendlyId));
            builder.AddEventPreventDefaultAttribute(39, "onclick", true);
            builder.AddAttribute(40, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(41, "Contact")));
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(42, "\r\n\t\t\t\t\t\t");
            builder.OpenElement(43, "li");
            builder.AddAttribute(44, "class", "nav-item");
            // Privacy and Terms, like Home, use fixed NavS targets that do not depend on the
            // outlet.
            builder.OpenComponent<NavLink>(45);
            builder.AddComponentParameter(46, "class", linkCss);
            builder.AddComponentParameter(47, "title", "Privacy");
            builder.AddComponentParameter(48, "href", NavS.PrivacyPolicy);
            builder.AddAttribute(49, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(50, "Privacy")));
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(51, "\r\n\t\t\t\t\t\t");
            builder.OpenElement(52, "li");
            builder.AddAttribute(53, "class", "nav-item");
            builder.OpenComponent<NavLink>(54);
            builder.AddComponentParameter(55, "class", linkCss);
            builder.AddComponentParameter(56, "title", "Terms");
            builder.AddComponentParameter(57, "href", NavS.TermsAndConditions);
            builder.AddAttribute(58, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(59, "Terms")));
            builder.CloseComponent();
            builder.CloseElement();

            // These close the ul, nav, col and row in that order. Each CloseElement pairs with the
            // most recent open element, so a miscount here moves the rest of the footer into the
            // wrong parent.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // With no outlet, the whole address, opening-times, phone and email block is skipped.
            // The logo, credit and version rows below still render.
            if (Outlet is not null)
            {
                // This row holds two columns, address and opening times. It stays open after the
                // address column closes and is closed only after the second column.
                builder.OpenElement(60, "div");
                builder.AddAttribute(61, "class", "row row-cols-auto gap-3 justify-content-center mt-3 mb-5");
                builder.OpenElement(62, "div");
                builder.AddAttribute(63, "class", "col");
                builder.OpenElement(64, "div");
                builder.AddAttribute(65, "class", "address");
                builder.OpenElement(66, "h6");
                builder.AddContent(67, "Address ");
                builder.OpenComponent<BootstrapIcon>(68);
                builder.AddComponentParameter(69, "Icon", "geo-alt-fill");
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(70, "\r\n\t\t\t\t\t\t");
                builder.OpenElement(71, "address");
                builder.AddAttribute(72, "class", "d-flex align-items-center flex-column");
                // Each address part is written only when it has non-whitespace text, and Address?.
                // makes a null Address count as empty. For example, Address1, City and Postcode
                // with a blank Address2 yield three spans. Inside the branch Address is non-null
                // because the check passed.
                if (!string.IsNullOrWhiteSpace(Outlet.Address?.Address1))
                {
                    builder.OpenElement(73, "span");
                    builder.AddContent(74, Outlet.Address.Address1);
                    builder.CloseElement();
                }
                if (!string.IsNullOrWhiteSpace(Outlet.Address?.Address2))
                {
                    builder.OpenElement(75, "span");
                    builder.AddContent(76, Outlet.Address.Address2);
                    builder.CloseElement();
                }
                if (!string.IsNullOrWhiteSpace(Outlet.Address?.City))
                {
                    builder.OpenElement(77, "span");
                    builder.AddContent(78, Outlet.Address.City);
                    builder.CloseElement();
                }
                if (!string.IsNullOrWhiteSpace(Outlet.Address?.Postcode))
                {
                    builder.OpenElement(79, "span");
                    builder.AddContent(80, Outlet.Address.Postcode);
                    builder.CloseElement();
                }
                // Closes the address element, the address div and the first column, leaving the
                // row open for the second column.
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.AddMarkupContent(81, "\r\n\r\n\t\t\t\t");
                builder.OpenElement(82, "div");
                builder.AddAttribute(83, "class", "col");
                // GetFormattedOpenTimes runs on every render of the footer. Its result goes to the
                // open-times component together with the always-open flag.
                builder.OpenComponent<OutletOpenTimesComponent>(84);
                builder.AddComponentParameter(85, "OutletIsAlwaysOpen", Outlet.IsAlwaysOpen);
                builder.AddComponentParameter(86, "OpenTimes", Outlet.GetFormattedOpenTimes());
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(87, "div");
                builder.AddAttribute(88, "class", "row my-3");
                builder.OpenElement(89, "div");
                builder.AddAttribute(90, "class", "col");
                builder.OpenComponent<BootstrapIcon>(91);
                builder.AddComponentParameter(92, "CssI", "text-footer-trim");
                builder.AddComponentParameter(93, "Icon", "telephone-fill");
                builder.CloseComponent();
                builder.AddMarkupContent(94, "\r\n\t\t\t\t\t");
                builder.OpenElement(95, "a");
                builder.AddAttribute(96, "class", "link-footer-trim link-underlined fw-bold");
                // A plus sign is prepended to Phone in both the tel: link and the visible text.
                // For example, Phone "123" gives href "tel:+123" and shows "+123"; a null Phone
                // leaves the href as "tel:+".
                builder.AddAttribute(97, "href", "tel:+" + Outlet.Phone);
                builder.AddContent(98, "+");
                builder.AddContent(99, Outlet.Phone);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(100, "div");
                builder.AddAttribute(101, "class", "row my-3");
                builder.OpenElement(102, "div");
                builder.AddAttribute(103, "class", "col");
                builder.OpenComponent<BootstrapIcon>(104);
                builder.AddComponentParameter(105, "CssI", "text-footer-trim");
                builder.AddComponentParameter(106, "Icon", "envelope-fill");
                builder.CloseComponent();
                builder.AddMarkupContent(107, "\r\n\t\t\t\t\t");
                builder.OpenElement(108, "a");
                builder.AddAttribute(109, "class", "link-footer-trim link-underlined fw-bold");
                // The same Email value forms both the mailto: link and the link text.
                builder.AddAttribute(110, "href", "mailto:" + Outlet.Email);
                builder.AddContent(111, Outlet.Email);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // The logo, credit and version rows sit outside the outlet check and render whatever
            // the state of Outlet.
            builder.OpenElement(112, "div");
            builder.AddAttribute(113, "class", "row my-5");
            builder.OpenElement(114, "div");
            builder.AddAttribute(115, "class", "col");
            builder.OpenElement(116, "div");
            builder.AddAttribute(117, "class", "logo");
            builder.OpenElement(118, "a");
            builder.AddAttribute(119, "class");
            builder.AddAttribute(120, "title", "Home");
            builder.AddAttribute(121, "href");
            builder.OpenElement(122, "img");
            builder.AddAttribute(123, "class", "logo-img img-fluid");
            builder.AddAttribute(124, "alt");
            // The footer logo is inlined as a PNG data URI built from the base64 string held by
            // VendorService.VendorImageService, so no separate image request is made.
            builder.AddAttribute(125, "src", "data:image/png; base64, " + VendorService.VendorImageService.FooterLogoBase64);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(126, "\r\n\r\n\t\t");
            builder.OpenElement(127, "div");
            builder.AddAttribute(128, "class", "row mt-3");
            builder.OpenElement(129, "div");
            builder.AddAttribute(130, "class", "col");
            // The credit and client version are separate components; this footer passes them no
            // parameters.
            builder.OpenComponent<RalsaraCreditComponent>(131);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(132, "\r\n\r\n\t\t");
            builder.OpenElement(133, "div");
            builder.AddAttribute(134, "class", "row my-3");
            builder.OpenElement(135, "span");
            builder.AddAttribute(136, "class", "fs-7 text-capitalize");
            builder.OpenComponent<ClientVersionComponent>(137);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            // Closes the container div and the footer element opened at the top.
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
