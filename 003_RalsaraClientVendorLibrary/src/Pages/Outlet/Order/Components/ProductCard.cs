/*
 * Renders one menu product as a card, built by hand with RenderTreeBuilder. The body column holds
 * the name, the description, optional calories, an alcohol warning and the allergen text, followed
 * by promo badges and purchase buttons; an optional image column comes last. Clicks call back
 * through ProductCardVM's delegates: SelectProduct handles a plain add or the "on its own" choice,
 * and SelectProductAsMealOrSize passes the chosen meal or size group. Each source position keeps a
 * fixed sequence number, including inside loops and branches, as Blazor's diffing expects.
 */
using Ralsara.Shared.Domains.Menu.Dtos;
using Ralsara.Shared.Utils.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Order.Components
{
    public class ProductCard : ProductCardVM
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card h-100 cursor-pointer product-card");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row g-0");
            builder.OpenElement(6, "div");
            // order-2 here and order-0 on the image column let the image be shown before the body,
            // even though it is emitted after it.
            builder.AddAttribute(7, "class", "col col-md-24 order-2");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "card-body");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "d-flex flex-column justify-content-between h-100");

            builder.OpenElement(12, "div");
            builder.OpenElement(13, "h3");
            builder.AddAttribute(14, "class", "card-title fs-6");
            builder.AddContent(15, Product.Name);
            builder.CloseElement();
            builder.AddMarkupContent(16, "\r\n                            ");
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "d-sm-block");
            builder.OpenElement(19, "p");
            builder.AddAttribute(20, "class", "card-text");
            // The MarkupString cast makes FrontDescription render as raw HTML instead of escaped
            // text.
            builder.AddContent(21, (MarkupString)Product.FrontDescription);
            builder.CloseElement();
            // Kcal is a string and is shown only when non-empty, so "250" renders as "250 Kcal".
            if (!string.IsNullOrEmpty(Product.Kcal))
            {
                builder.OpenElement(22, "p");
                builder.AddAttribute(23, "class", "card-text");
                builder.AddContent(24, Product.Kcal);
                builder.AddContent(25, " Kcal");
                builder.CloseElement();
            }
            if (Product.IsAlcoholic)
            {
                builder.AddMarkupContent(26, "<p style=\"color: Red\" class=\"card-text\">This product contains alcohol</p>");
            }
            builder.OpenElement(27, "p");
            builder.AddAttribute(28, "class", "product-allergens");
            // The allergen paragraph is emitted for every product; its text comes from
            // GetProductAllergenText.
            builder.AddContent(29, Product.GetProductAllergenText());
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(30, "\r\n\r\n                        ");

            builder.OpenElement(31, "div");
            // The list is opened only when at least one badge applies, so no empty ul is rendered.
            if (Product.IsBogof || Product.HasProductDiscountText || Product.IsBestSeller)
            {
                builder.OpenElement(32, "ul");
                builder.AddAttribute(33, "class", "list-unstyled");
                if (Product.IsBogof)
                {
                    builder.AddMarkupContent(34, "<li class=\"my-1\"><span class=\"d-inline-block py-1 px-2 fs-7 fw-bold text-bg-primary rounded\">Buy one get one free!</span></li>");
                }
                if (Product.HasProductDiscountText)
                {
                    // All discount texts share one li, each in its own span with a small margin so
                    // adjacent badges don't touch.
                    builder.OpenElement(35, "li");
                    builder.AddAttribute(36, "class", "py-1");
                    foreach (string discountText in Product.ProductDiscountTexts)
                    {
                        builder.OpenElement(37, "span");
                        builder.AddAttribute(38, "class", "d-inline-block py-1 px-2 fs-7 fw-bold text-bg-primary rounded");
                        builder.AddAttribute(39, "style", "margin: 0.125rem;");
                        builder.AddContent(40, discountText);
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
                if (Product.IsBestSeller)
                {
                    builder.AddMarkupContent(41, "<li class=\"my-1\"><span class=\"d-inline-block py-1 px-2 fs-7 fw-bold text-bg-primary rounded\">Best seller!</span></li>");
                }
                builder.CloseElement();
            }

            // Meal or size products get one button per group in place of the single Add button,
            // plus an "on its own" button only when IsEnableOnItsOwn is set.
            if (Product.IsMealOrSize)
            {
                if (Product.IsEnableOnItsOwn)
                {
                    builder.OpenElement(42, "button");
                    builder.AddAttribute(43, "class", "btn btn-secondary my-2");
                    builder.AddAttribute(44, "type", "button");
                    // The lambda reads Category and Product when it is clicked, so it uses the
                    // parameter values current at that moment.
                    builder.AddAttribute(45, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                    {
                        SelectProduct.Invoke(Category, Product);
                    }));
                    builder.OpenElement(46, "span");
                    builder.AddContent(47, "On it's own ");
                    builder.AddContent(48, Product.Price.AsPound());
                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.OpenElement(49, "div");
                builder.AddAttribute(50, "class", "row row-cols-1");
                // The foreach variable is fresh on each iteration, so each button's callback
                // passes its own group rather than the last one.
                foreach (MealOrSizeGroupDto mealOrSizeGroup in Product.MealOrSizeGroups)
                {
                    builder.OpenElement(51, "div");
                    builder.AddAttribute(52, "class", "col my-2");
                    builder.OpenElement(53, "button");
                    builder.AddAttribute(54, "class", "btn btn-secondary");
                    builder.AddAttribute(55, "type", "button");
                    builder.AddAttribute(56, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                    {
                        SelectProductAsMealOrSize.Invoke(Category, Product, mealOrSizeGroup);
                    }));
                    builder.OpenElement(57, "span");
                    builder.AddContent(58, mealOrSizeGroup.Name);
                    builder.AddContent(59, " ");
                    // The group's price is derived from the product's base price by GetPrice and
                    // then formatted with AsPound.
                    builder.AddContent(60, mealOrSizeGroup.GetPrice(Product.Price).AsPound());
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(61, "button");
                builder.AddAttribute(62, "class", "btn btn-secondary my-2");
                builder.AddAttribute(63, "type", "button");
                builder.AddAttribute(64, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                {
                    SelectProduct.Invoke(Category, Product);
                }));
                builder.OpenElement(65, "span");
                builder.AddContent(66, "Add ");
                builder.AddContent(67, Product.Price.AsPound());
                builder.CloseElement();
                builder.CloseElement();
            }
            // Closes the div that holds the badges and buttons.
            builder.CloseElement();

            // These three close the flex column, the card-body and the body column, in that order.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // ImageId takes precedence over ImageUrl; when neither is set, no image column is
            // rendered.
            if (Product.ImageId.HasValue)
            {
                builder.OpenElement(68, "div");
                builder.AddAttribute(69, "class", "col-24 order-0");
                builder.OpenElement(70, "div");
                builder.AddAttribute(71, "class", "product-card-img");
                builder.OpenElement(72, "img");
                // The URL is built from the vendor's SystemId and the product's image id by
                // VendorImageService.
                builder.AddAttribute(73, "src", VendorImageService.GetProductImageUrlJpg(VendorService.VendorInfo.SystemId, Product.ImageId));
                builder.AddAttribute(74, "class", "img-fluid");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (!string.IsNullOrEmpty(Product.ImageUrl))
            {
                builder.OpenElement(75, "div");
                builder.AddAttribute(76, "class", "col-24 order-0");
                builder.OpenElement(77, "div");
                builder.AddAttribute(78, "class", "product-card-img");
                builder.OpenElement(79, "img");
                builder.AddAttribute(80, "src", Product.ImageUrl);
                builder.AddAttribute(81, "class", "img-fluid");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // These close the row, the card and the outer col opened at the start.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
