/*
 * Runs an outlet's ordering page. After the first render it loads the vendor's outlet, menu and
 * deals, passes them to the order service and builds the category list the page shows. Data moves
 * from OnAfterRenderAsync to GetPageDataAsync, which sets Outlet, Menu and OutletSelection. It
 * then goes to InitializeOrderAsync, which marks deal attributes on menu products, picks an order
 * type and calls SelectOrderType to rebuild Categories. Product picks go through the option
 * selector dialog, whose Submit callback adds the result to the order. An OrderChangedMessage
 * subscription re-renders the page until Dispose removes it.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.AspNetCore.Components;
using Ralsara.Client.Vendor.Library.Pages.Outlet.Order.Dialogs;
using Ralsara.Client.Vendor.Library.Utils.ComponentMessages;
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Ralsara.Shared.Definitions;
using Ralsara.Shared.Domains.Menu.Dtos;
using Ralsara.Shared.Domains.Order.Dtos;
using Ralsara.Shared.Domains.Outlet.Dtos;
using Ralsara.Shared.Helpers.Classes;
using Ralsara.Shared.Utils;
using Ralsara.Shared.Utils.Extensions;
using Ralsara.Shared.VendorApp.Domains.PageQueries;
using Ralsara.Shared.VendorApp.Utils.DtoConvertes;
using Ralsara.Client.Vendor.Library.Utils.ComponentMessages.OrderServiceMessages;
using Ralsara.Client.Vendor.Library.Services.Navigation;

namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Order;

public class OrderPageVM : PageVMBase, IDisposable
{
    /// <summary>
    /// Must be assigned before the first render finishes, because OnAfterRenderAsync sets its
    /// Submit callback and both Select methods call Open on it.
    /// </summary>
    internal DlgProductOptionSelector ProductOptionSelector { get; set; }

    internal void SelectProduct(CategoryDto category, ProductDto product)
    {
        // A null meal-or-size group opens the selector for the plain product; a chosen result
        // reaches the order later through the Submit callback, so a failure here only shows the
        // error.
        var result = ProductOptionSelector.Open(category, product, product.OptionGroups, null);
        if (!result.IsSuccess()) { this.ShowError(result, true, true); return; }
    }

    internal void SelectProductAsMealOrSize(CategoryDto category, ProductDto product, MealOrSizeGroupDto mealOrSizeGroup)
    {
        var result = ProductOptionSelector.Open(category, product, product.OptionGroups, mealOrSizeGroup);
        if (!result.IsSuccess()) { this.ShowError(result, true, true); return; }
    }

    [Parameter] public string OutletFriendlyId { get; set; }

    protected override void OnInitialized()
    {
        // Any OrderChangedMessage triggers a re-render; this registration is removed in Dispose.
        WeakReferenceMessenger.Default.RegisterInCircuit<OrderChangedMessage>(this, (r, m) =>
        {
            StateHasChanged();
        });
        // Starts empty so GetAvailableCategoriesAndProducts can Clear it and the markup has a
        // collection to bind before data arrives.
        Categories = [];
        base.OnInitialized();
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // Wired on first render, before the page has offered any product for selection.
            ProductOptionSelector.Submit = AddProductToOrder;

            // Without an outlet id the page navigates away and loads nothing.
            if (string.IsNullOrWhiteSpace(OutletFriendlyId)) { NavM.NavigateTo(NavS.Choice, false, false); return; }

            ProgressStart();
            await GetLiuAsync();

            var response = await GetPageDataAsync();
            // On failure the method returns before the order is initialized or the carousel is set
            // up.
            if (!response.IsSuccess()) { this.ShowError(response, true, true); return; }

            WeakReferenceMessenger.Default.Send(new OutletMessage(Outlet));

            // Needs Outlet and Menu, which GetPageDataAsync has just set.
            await InitializeOrderAsync(response.Data.Deals, response.Data.ProductDealMappings);

            ProgressStop(true);

            // Runs after the categories have been built, so the carousel element has its content.
            JS.FlickityInit(".category-nav-carousel");
        }
        await base.OnAfterRenderAsync(firstRender);
    }

    private async Task<Result<OrderPageGetResponse>> GetPageDataAsync()
    {
        // Fails early instead of sending a request without a vendor id.
        if (VendorService?.VendorInfo == null) return Result<OrderPageGetResponse>.FailMessage("Vendor information missing!");

        var response = await Was.PostAsync<OrderPageGetResponse>(new OrderPageGetRequest(VendorService.VendorInfo.VendorId, OutletFriendlyId));
        // Any server failure is replaced by a single generic message.
        if (!response.IsSuccess()) return Result<OrderPageGetResponse>.FailMessage("Failed to load the Menu!");

        // These assignments are side effects that the later initialization steps and the page rely
        // on.
        Outlet = response.Data.Outlet;
        Menu = MenuConverter.FromOrderPageGetResponse(response.Data);
        OutletSelection = response.Data.OutletSelection;

        return response;
    }

    private async Task InitializeOrderAsync(List<DealDto> deals, List<GuidPair> productDealMappings)
    {
        // Loads the order for this outlet first, because the following steps read and update
        // OrderService.Order.
        await OrderService.GetOrderAsync(Outlet);

        OrderService.AvailableDealsAddAutoBogofAndProductMulti(deals, productDealMappings);
        // Must follow the call above, since the attribute steps read back the available deals that
        // it registered.
        InitializeOrder_SetProductDealAttributes();

        var orderType = InitializeOrder_DetermineAndGetOrderType();
        SelectOrderType(orderType);
    }

    /// <summary>
    /// Keeps the order's saved type only if the outlet still offers it, and otherwise prefers
    /// Delivery over Collection. If neither is enabled, it returns null. Example: a saved
    /// Collection order with collection disabled and delivery enabled comes back as Delivery.
    /// </summary>
    private OrderTypeDto InitializeOrder_DetermineAndGetOrderType()
    {
        OrderTypeDto orderType = null;

        //Get order order type
        if (OrderService.Order.OrderType != null)
        {
            if (OrderService.Order.OrderType == OrderTypeDefinitions.Delivery)
            {
                if (Outlet.DeliveryEnabled) orderType = OrderTypeDefinitions.Delivery; else orderType = null;
            }
            else if (OrderService.Order.OrderType == OrderTypeDefinitions.Collection)
            {
                if (Outlet.CollectionEnabled) orderType = OrderTypeDefinitions.Collection; else orderType = null;
            }
        }

        //Infer order order type
        if (orderType == null)
        {
            if (Outlet.DeliveryEnabled) orderType = OrderTypeDefinitions.Delivery;
            else if (Outlet.CollectionEnabled) orderType = OrderTypeDefinitions.Collection;
        }

        return orderType;
    }

    private void InitializeOrder_SetProductDealAttributes()
    {
        InitializeOrder_SetProductDealAttributes_BogofDeals();
        InitializeOrder_SetProductDealAttributes_ProductDeals();
    }

    private void InitializeOrder_SetProductDealAttributes_BogofDeals()
    {
        // Builds a de-duplicated list of product ids across all bogof deals; deals with null
        // ProductIds add nothing.
        List<DealDto> deals = OrderService.AvailableDealsGetBogofDeals();

        //Gather all products from the bogof deals
        List<Guid> productsFromBogofDeals = [];

        foreach (DealDto dealDto in deals)
        {
            if (dealDto.ProductIds != null)
            {
                foreach (var productId in dealDto.ProductIds)
                {
                    if (productsFromBogofDeals.Contains(productId)) continue;
                    productsFromBogofDeals.Add(productId);
                }
            }
        }

        //set bogof attribute on products
        foreach (var category in Menu.Categories)
        {
            // Every product is set explicitly to true or false, so a flag left from an earlier
            // state is cleared.
            foreach (var product in category.Products)
            {
                if (productsFromBogofDeals.Contains(product.Id))
                {
                    product.IsBogof = true;
                    continue;
                }
                product.IsBogof = false;
            }
        }

        //update orders bogof deals attributes
        OrderService.SelectedProductsUpdateBogofAttributes(productsFromBogofDeals);
    }

    private void InitializeOrder_SetProductDealAttributes_ProductDeals()
    {
        var productDeals = OrderService.AvailableDealsGetProductDeals();

        foreach (var productDealDto in productDeals)
        {
            // Deals without product ids are skipped.
            if (productDealDto.ProductIds == null) continue;

            foreach (var id in productDealDto.ProductIds)
            {
                var productDto = Menu.GetProduct(id);
                // Ids that are not on the menu are ignored.
                if (productDto == null) continue;

                string discountText;
                // Fixed deals give a negative pound text and percentage deals a negative
                // percentage text; any other calculation type adds no text.
                if (productDealDto.CalculationTypeId == CalculationTypeDefinitions.Fixed.Id)
                {
                    discountText = productDealDto.DiscountValue.AsPoundNegative();
                }
                else if (productDealDto.CalculationTypeId == CalculationTypeDefinitions.Percentage.Id)
                {
                    discountText = productDealDto.DiscountValue.AsPercentageNegative();
                }
                else { continue; }

                // Texts are appended, so a product covered by two deals carries two texts.
                productDto.ProductDiscountTexts.Add(discountText);
            }
        }
    }




    //helpers
    internal List<OutletDtoForSelection> OutletSelection { get; set; }
    internal OutletDto Outlet { get; set; }
    internal MenuDto Menu { get; set; }
    internal ObservableCollection<CategoryDto> Categories { get; set; }

    /// <summary>
    /// Rebuilds Categories from new category copies that hold only products that are currently
    /// available and allowed for the order's type. The products are the same instances as in Menu,
    /// and empty categories are left out. With a null order type, only the CurrentlyAvailable check
    /// applies.
    /// </summary>
    private void GetAvailableCategoriesAndProducts()
    {
        Categories.Clear();

        foreach (var category in Menu.Categories)
        {
            var availableCategory = new CategoryDto()
            {
                Id = category.Id,
                Description = category.Description,
                DisplayOrder = category.DisplayOrder,
                Name = category.Name,
                Products = [],
            };

            foreach (var product in category.Products)
            {
                if (!product.CurrentlyAvailable) continue;
                if (OrderService.Order.OrderType == OrderTypeDefinitions.Delivery && !product.AvailableForDelivery) continue;
                if (OrderService.Order.OrderType == OrderTypeDefinitions.Collection && !product.AvailableForCollection) continue;
                availableCategory.Products.Add(product);
            }

            if (availableCategory.Products.Count > 0) { Categories.Add(availableCategory); }
        }

        StateHasChanged();
    }

    internal void SelectOrderType(OrderTypeDto type)
    {
        // Before the menu has loaded, this does nothing, and the order type is not updated either.
        if (Menu == null) return;
        OrderService.OrderUpdateOrderType(type);
        GetAvailableCategoriesAndProducts();
    }

    /// <summary>
    /// All three conditions must hold; the opening-hours check is made at call time.
    /// </summary>
    internal bool IsCollectionAvailableNow(OutletDto outlet)
    {
        return outlet.OrderingEnabled && outlet.CollectionEnabled && outlet.IsOpenForCollectionNow();
    }

    internal bool IsDeliveryAvailableNow(OutletDto outlet)
    {
        return outlet.OrderingEnabled && outlet.DeliveryEnabled && outlet.IsOpenForDeliveryNow();
    }

    private void AddProductToOrder(SelectedProductDto selectedProduct)
    {
        // Called by the option selector's Submit callback with the configured product.
        OrderService.SelectedProductAdd(selectedProduct);
    }

    public void Dispose()
    {
        // Removes the OrderChangedMessage registration so the disposed page is no longer
        // re-rendered.
        WeakReferenceMessenger.Default.UnregisterAll(this);
    }
}
