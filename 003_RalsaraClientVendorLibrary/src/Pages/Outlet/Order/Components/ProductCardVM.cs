/*
 * Declares the parameters ProductCard renders from: the services for vendor info and image URLs,
 * the category and product to show, and the two delegates its buttons call, one for a plain
 * selection and one that also carries the chosen meal or size group.
 */
using Ralsara.Client.Vendor.Library.Shared;
using Ralsara.Shared.Domains.Menu.Dtos;
using Ralsara.Shared.Services;
using Microsoft.AspNetCore.Components;

namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Order.Components
{
    public class ProductCardVM : ComponentBase
    {
        [Parameter]
        public VendorService VendorService { get; set; }

        [Parameter]
        public VendorImageService VendorImageService { get; set; }

        [Parameter]
        public CategoryDto Category { get; set; }

        [Parameter]
        public ProductDto Product { get; set; }

        [Parameter]
        public Action<CategoryDto, ProductDto> SelectProduct { get; set; }

        [Parameter]
        public Action<CategoryDto, ProductDto, MealOrSizeGroupDto> SelectProductAsMealOrSize { get; set; }
    }
}
