/*
 * Keeps the customer's in-progress order, and the deals and loyalty vouchers that apply to it, in
 * memory. It mirrors each of the three into browser local storage through JavaScript interop, so
 * they survive a page reload. The constructor starts loading the stored state, and GetOrderAsync
 * waits for that load before deciding whether to keep the stored order or start a fresh one for
 * the given outlet. Most mutating methods change the order or the deal lists and then call
 * OrderUpdated, which recalculates totals with OrderHelper, broadcasts an OrderChangedMessage and
 * writes all three back to storage. A separately stored copy holds the order being paid by card;
 * it is made just before the current order is cleared.
 */
using Ralsara.Client.Vendor.Library.Utils.ComponentMessages.OrderServiceMessages;

using Microsoft.JSInterop;

using System.Text.Json;

using CommunityToolkit.Mvvm.Messaging;

using Ralsara.Shared.Domains.Customer.Dtos;
using Ralsara.Shared.Domains.Order.Dtos;
using Ralsara.Shared.Domains.Outlet.Dtos;
using Ralsara.Shared.Definitions;
using Ralsara.Shared.Utils;
using Ralsara.Shared.Helpers;
using Ralsara.Shared.Helpers.Classes;

namespace Ralsara.Client.Vendor.Library.Services.Order;

public class OrderService
{
    /// <summary>
    /// Age limit of an order, 240 minutes or four hours, measured from CreatedAt.
    /// </summary>
    private const int expirationMinutes = 240;
    
    private const string lsKeyOrderCurrentV2 = "orderCurrentV2";
    private const string lsKeyAvailableDealsV2 = "availableDealsV2";
    private const string lsKeyAvailableCustomerLoyaltyVouchersV2 = "availableCustomerLoyaltyVouchersV2";
    private readonly IJSRuntime _js;

    /// <summary>
    /// Null means there is no deal state at all, as after OrderClear or when nothing was stored.
    /// Methods that add deals then return early or fail instead of creating the list.
    /// </summary>
    private List<DealDto>? availableDeals = null;
    private List<CustomerLoyaltyVoucherDto>? availableCustomerLoyaltyVouchers = null;
    /// <summary>
    /// The load started by the constructor. Of the methods here, only GetOrderAsync awaits it, so
    /// calls made earlier see whatever state the load has set so far.
    /// </summary>
    private readonly Task initialization;
    
    public OrderService(IJSRuntime js)
    {
        _js = js;
        initialization = InitializeOrder();
    }
    
    private async Task InitializeOrder()
    {
        // A missing, blank or unreadable stored value comes back as null, so it is handled like no
        // order.
        Order = await LocalStorageOrderCurrentV2GetAsync();

        if( Order == null )
        {
            availableDeals = null;
            availableCustomerLoyaltyVouchers = null;
        }
        else if( OrderIsExpired() )
        {
            Order = null;

            availableDeals = new List<DealDto>();
            await LocalStorageAvailableDealsV2UpsertAsync(availableDeals);

            availableCustomerLoyaltyVouchers = new List<CustomerLoyaltyVoucherDto>();
            await LocalStorageAvailableCustomerLoyaltyVouchersV2UpsertAsync(availableCustomerLoyaltyVouchers);
        }
        else
        {
            // retrieve deals
            availableDeals = await LocalStorageAvailableDealsV2GetAsync();
            // A stored order without stored deals gets an empty list, which is also written back,
            // so later reads find it.
            if( availableDeals == null )
            {
                availableDeals = new List<DealDto>();
                await LocalStorageAvailableDealsV2UpsertAsync(availableDeals);
            }

            // retrieve customer loyalty vouchers
            availableCustomerLoyaltyVouchers = await LocalStorageAvailableCustomerLoyaltyVouchersV2GetAsync();
            if( availableCustomerLoyaltyVouchers == null )
            {
                availableCustomerLoyaltyVouchers = new List<CustomerLoyaltyVoucherDto>();
                await LocalStorageAvailableCustomerLoyaltyVouchersV2UpsertAsync(availableCustomerLoyaltyVouchers);
            }
        }

        // Runs on every branch, including the one where Order is null, and then tells listeners
        // the order state has been loaded.
        OrderHelper.CalculateOrder(Order, availableDeals, availableCustomerLoyaltyVouchers);

        WeakReferenceMessenger.Default.Send(new OrderChangedMessage());
    }

    public OrderDto? Order
    {
        get;
        private set;
    }

    /// <summary>
    /// Returns true for a missing order. For an existing one it compares elapsed time to the limit
    /// with a strict greater-than: an order created at 10:00 is still valid at exactly 14:00 and
    /// expired at 14:01.
    /// </summary>
    private bool OrderIsExpired()
    {
        if (Order == null)
        {
            return true;
        }

        if (DateTimeOffset.Now - Order.CreatedAt > TimeSpan.FromMinutes(expirationMinutes))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Waits for the initial load first. It then starts a new order, and clears any stored card
    /// payment, when there is no order, the order belongs to another outlet, or it has expired.
    /// Otherwise it keeps the order and resets DeliveryCost to 0, saving it without recalculating
    /// or sending a change message.
    /// </summary>
    public async Task GetOrderAsync(OutletDto outlet)
    {
        await initialization;

        if( Order == null || Order.OutletId != outlet.Id )
        {
            await OrderCardPaymentClearAsync();
            await GetNewOrderAsync(outlet);
        }
        else if (OrderIsExpired())
        {
            await OrderCardPaymentClearAsync();
            await GetNewOrderAsync(outlet);
        }
        else if( Order.DeliveryCost != 0 )
        {
            Order.DeliveryCost = 0;
            await LocalStorageOrderCurrentV2UpsertAsync(Order);
        }    
    }

    /// <summary>
    /// Starts an empty order for the outlet. Its Id stays Guid.Empty until
    /// FinalizeForStripeCardPayment sets one, and the service-charge settings are copied from the
    /// outlet. The order and fresh empty deal and voucher lists are saved, but no recalculation or
    /// change message follows here.
    /// </summary>
    private async Task GetNewOrderAsync(OutletDto outlet)
    {
        Order = new OrderDto();
        Order.Id = Guid.Empty;
        Order.OutletId = outlet.Id;
        Order.CreatedAt = DateTimeOffset.Now;

        Order.ServiceChargeToCustomer = outlet.ServiceChargeToCustomer;
        Order.ServiceChargeToCustomerTypeId = outlet.ServiceChargeToCustomerTypeId;

        await LocalStorageOrderCurrentV2UpsertAsync(Order);
        
        availableDeals = new List<DealDto>();
        await LocalStorageAvailableDealsV2UpsertAsync(availableDeals);

        availableCustomerLoyaltyVouchers = new List<CustomerLoyaltyVoucherDto>();
        await LocalStorageAvailableCustomerLoyaltyVouchersV2UpsertAsync(availableCustomerLoyaltyVouchers);
    }

    public void OrderUpdateOrderType(OrderTypeDto type)
    {
        if (Order == null)
        {
            return;
        }

        Order.OrderType = type;

        
        // Products that cannot be served with the new type are dropped. For example, switching to
        // Collection removes every product whose AvailableForCollection is false. Each loop
        // iterates a ToList copy, because SelectedProductsRemove changes the collection being
        // scanned.
        if (Order.OrderType == OrderTypeDefinitions.Delivery)
        {
            // remove unavailable products
            foreach (var sp in Order.SelectedProducts.Where(q => q.AvailableForDelivery == false).ToList())
            {
                Order.SelectedProductsRemove(sp);
            }
        }
        else if (Order.OrderType == OrderTypeDefinitions.Collection)
        {
            // remove unavailable products
            foreach (var sp in Order.SelectedProducts.Where(q => q.AvailableForCollection == false).ToList())
            {
                Order.SelectedProductsRemove(sp);
            }
        }
        else
        {
            // Any type other than Delivery or Collection empties the basket entirely.
            foreach (var sp in Order.SelectedProducts.ToList())
            {
                Order.SelectedProductsRemove(sp);
            }
        }

        OrderUpdated();
    }

    public void OrderUpdatePaymentType(PaymentTypeDto paymentType)
    {
        if (Order == null || paymentType == null)
        {
            return;
        }

        Order.PaymentType = paymentType;

        OrderUpdated();
    }

    public void OrderUpdateDeliveryCost(decimal deliveryCost)
    {
        if (Order == null)
        {
            return;
        }

        Order.DeliveryCost = deliveryCost;

        OrderUpdated();
    }

    public void SelectedProductAdd(SelectedProductDto selectedProduct)
    {
        if (Order == null)
        {
            return;
        }

        if (selectedProduct == null)
        {
            return;
        }

        Order.SelectedProductsAdd(selectedProduct);

        OrderUpdated();
    }

    /// <summary>
    /// Only sets IsBogof to true on products whose ProductId is in the list. It never clears the
    /// flag, skips products without a ProductId, and does not call OrderUpdated.
    /// </summary>
    public void SelectedProductsUpdateBogofAttributes(List<Guid> bogofProductIds)
    {
        if (Order?.SelectedProducts == null || bogofProductIds == null)
        {
            return;
        }

        foreach(var sp in Order.SelectedProducts)
        {
            if(sp.ProductId.HasValue)
            {
                if(bogofProductIds.Contains(sp.ProductId.Value))
                {
                    sp.IsBogof = true;
                }
            }
        }

    }

    public void SelectedProductRemove(SelectedProductDto selectedProduct)
    {
        if (Order == null)
        {
            return;
        }

        Order.SelectedProductsRemove(selectedProduct);

        OrderUpdated();
    }


    /// <summary>
    /// Replaces the auto-applied BOGOF and product-voucher deals, while deals added by friendly
    /// code stay. The old ones are removed first, so null input still clears them.
    /// </summary>
    public void AvailableDealsAddAutoBogofAndProductMulti(List<DealDto>? deals, List<GuidPair>? productDealMappings)
    {
        if (availableDeals == null)
        {
            return;
        }

        var existingAutoBogofDeals = availableDeals.Where(q => q.AutoApplied == true && q.DiscountTypeId == DiscountTypeDefinitions.BOGOF.Id).ToList();
        var existingProductVoucherDeals = availableDeals.Where(q => q.AutoApplied == true && q.DiscountTypeId == DiscountTypeDefinitions.ProductVoucher.Id).ToList();

        foreach (var d in existingAutoBogofDeals)
        {
            availableDeals.Remove(d);
        }

        foreach (var d in existingProductVoucherDeals)
        {
            availableDeals.Remove(d);
        }

        // Returns after the removal without recalculating; this method never calls OrderUpdated.
        if (deals == null || productDealMappings == null)
        {
            return;
        }

        foreach (var deal in deals)
        {
            if (deal.AutoApplied)
            {
                if (deal.DiscountTypeId == DiscountTypeDefinitions.BOGOF.Id)
                {
                    // Each GuidPair maps a product (Left) to a deal (Right). With pairs (P1,D1),
                    // (P2,D1) and (P3,D2), deal D1 gets ProductIds [P1,P2]. The deal object passed
                    // in is modified and stored as is.
                    var productIds = productDealMappings.Where(q => q.Right == deal.Id).Select(q => q.Left).ToList();
                    deal.ProductIds = productIds;
                    availableDeals.Add(deal);
                }
                else if (deal.DiscountTypeId == DiscountTypeDefinitions.ProductVoucher.Id)
                {
                    var productIds = productDealMappings.Where(q => q.Right == deal.Id).Select(q => q.Left).ToList();
                    deal.ProductIds = productIds;
                    availableDeals.Add(deal);
                }
            }
        }
    }

    /// <summary>
    /// Replaces only the auto-applied outlet-voucher deals, keeping every other deal. Unlike the
    /// BOGOF and product variant, it recalculates and saves on both the empty and the non-empty
    /// path.
    /// </summary>
    public void AvailableDealsAddAutoOutlet(List<DealDto>? outletDeals)
    {
        if (availableDeals == null)
        {
            return;
        }

        var existingAutoOutletDeals = availableDeals.Where(q => q.AutoApplied == true && q.DiscountTypeId == DiscountTypeDefinitions.OutletVoucher.Id).ToList();

        foreach (var d in existingAutoOutletDeals)
        {
            availableDeals.Remove(d);
        }

        if (outletDeals == null || outletDeals.Count == 0)
        {
            OrderUpdated();
            return;
        }

        foreach (var outletDeal in outletDeals)
        {
            // Deals not marked AutoApplied are ignored here.
            if (outletDeal.AutoApplied)
            {
                availableDeals.Add(outletDeal);
            }
        }

        OrderUpdated();
    }

    /// <summary>
    /// Adds a deal the customer entered by code. Auto-applied deals, a blank FriendlyCode or a
    /// missing deal list are rejected, as is a deal whose Id is already in the list.
    /// </summary>
    public Result AvailableDealAddByFriendlyCode(DealDto deal, List<Guid>? productIds)
    {
        if( deal.AutoApplied == true )
        {
            return Result.Fail("Invalid deal!");
        }

        // validation
        if (string.IsNullOrWhiteSpace(deal.FriendlyCode) )
        {
            return Result.Fail("Invalid deal!");                
        }

        if (availableDeals == null)
        {
            return Result.Fail("Invalid deal!");
        }

        var existingById = availableDeals.FirstOrDefault(q => q.Id == deal.Id);
        if( existingById != null )
        {
            return Result.Fail("Deal is already applied!");                
        }


        // A BOGOF deal also flags the matching basket products through
        // SelectedProductsUpdateBogofAttributes. When productIds is null, that call does nothing.
        if (deal.DiscountTypeId == DiscountTypeDefinitions.BOGOF.Id)
        {
            deal.ProductIds = productIds;
            availableDeals.Add(deal);
            SelectedProductsUpdateBogofAttributes(productIds);
        }
        else if (deal.DiscountTypeId == DiscountTypeDefinitions.ProductVoucher.Id)
        {
            deal.ProductIds = productIds;
            availableDeals.Add(deal);
        }
        else if (deal.DiscountTypeId == DiscountTypeDefinitions.OutletVoucher.Id)
        {
            availableDeals.Add(deal);
        }

        // A deal whose discount type matches none of the three branches is not added, but the
        // order is still recalculated and Ok is returned.
        OrderUpdated();

        return Result.Ok();
    }

    /// <summary>
    /// Returns a new list of BOGOF deals, both auto-applied and code-entered. The list is empty
    /// when there is no deal state.
    /// </summary>
    public List<DealDto> AvailableDealsGetBogofDeals()
    {
        var bogofDeals = new List<DealDto>();
        if (availableDeals == null)
        {
            return bogofDeals;
        }

        foreach (var d in availableDeals)
        {
            if (d.DiscountTypeId == DiscountTypeDefinitions.BOGOF.Id)
            {
                bogofDeals.Add( d );
            }
        }

        return bogofDeals;
    }

    /// <summary>
    /// Works like AvailableDealsGetBogofDeals but selects product-voucher deals.
    /// </summary>
    public List<DealDto> AvailableDealsGetProductDeals()
    {
        var productDeals = new List<DealDto>();
        if( availableDeals == null )
        {
            return productDeals;
        }

        foreach(var d in availableDeals)
        {
            if( d.DiscountTypeId == DiscountTypeDefinitions.ProductVoucher.Id )
            {
                productDeals.Add( d );
            }
        }

        return productDeals;
    }

    /// <summary>
    /// Fails only when there is no voucher state, meaning no current order. Otherwise the list is
    /// cleared first, so it holds at most one voucher and a new one replaces the previous.
    /// </summary>
    public Result AvailableCustomerLoyaltyVoucherAdd(CustomerLoyaltyVoucherDto loyaltyVoucher)
    {
        if( availableCustomerLoyaltyVouchers == null )
        {
            return Result.Fail("Invalid Loyalty Voucher!");
        }

        availableCustomerLoyaltyVouchers.Clear();
        availableCustomerLoyaltyVouchers.Add(loyaltyVoucher);


        OrderUpdated();

        return Result.Ok();
    }

    /// <summary>
    /// To be used on navigation away to stripe page only
    /// </summary>
    public void FinalizeForStripeCardPayment(Guid orderId, string stripeConnectedAccountId, string stripePaymentIntentClientSecret)
    {
        if (Order == null)
        {
            return;
        }

        // Replaces the Guid.Empty id set by GetNewOrderAsync and stores the card-payment details
        // on the order before it is saved.
        Order.Id = orderId;
        Order.StripeConnectedAccountId = stripeConnectedAccountId;
        Order.StripePaymentIntentClientSecret = stripePaymentIntentClientSecret;     

        OrderUpdated();
    }


    /// <summary>
    /// Recalculates, then notifies listeners, then persists. The three storage writes are started
    /// but not awaited, so this method returns before they finish; each write catches its own
    /// exceptions.
    /// </summary>
    public void OrderUpdated()
    {
        OrderHelper.CalculateOrder(Order, availableDeals, availableCustomerLoyaltyVouchers);

        WeakReferenceMessenger.Default.Send(new OrderChangedMessage());

        LocalStorageOrderCurrentV2UpsertAsync(Order);
        LocalStorageAvailableDealsV2UpsertAsync(availableDeals);
        LocalStorageAvailableCustomerLoyaltyVouchersV2UpsertAsync(availableCustomerLoyaltyVouchers);
    }

    /// <summary>
    /// Recomputes totals in memory only: nothing is broadcast and nothing is saved.
    /// </summary>
    public void Recalculate()
    {
        OrderHelper.CalculateOrder(Order, availableDeals, availableCustomerLoyaltyVouchers);
    }

    /// <summary>
    /// Drops the order and both lists and removes their storage keys. Until GetOrderAsync builds a
    /// new order, deal and voucher additions return early or fail.
    /// </summary>
    public async Task OrderClear()
    {
        Order = null;
        availableDeals = null;
        availableCustomerLoyaltyVouchers = null;

        await LocalStorageOrderCurrentV2ClearAsync();
        await LocalStorageAvailableDealsV2ClearAsync();
        await LocalStorageAvailableCustomerLoyaltyVouchersV2ClearAsync();

        WeakReferenceMessenger.Default.Send(new OrderChangedMessage());
    }

    /// <summary>
    /// Writes the order as JSON through a page-side JavaScript function called by name. Any
    /// serialization or interop exception is caught and ignored, so the caller is not told of a
    /// failed write.
    /// </summary>
    private async Task LocalStorageOrderCurrentV2UpsertAsync(OrderDto order)
    {
        try
        {
            var jsonOrder = System.Text.Json.JsonSerializer.Serialize(order, Json.Options);
            await _js.InvokeVoidAsync("localStorageSetItem", lsKeyOrderCurrentV2, jsonOrder);
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// A missing or blank entry and any read or deserialization error all yield null, so corrupt
    /// data is treated as absent.
    /// </summary>
    private async Task<OrderDto?> LocalStorageOrderCurrentV2GetAsync()
    {
        try
        {
            var jsonOrder = await _js.InvokeAsync<string>("localStorageGetItem", lsKeyOrderCurrentV2);
            if (string.IsNullOrWhiteSpace(jsonOrder))
            {
                return null;
            }

            return System.Text.Json.JsonSerializer.Deserialize<OrderDto>(jsonOrder, Json.Options);
        }
        catch (Exception ex)
        {
            return null;
        }
    }

    private async Task LocalStorageOrderCurrentV2ClearAsync()
    {
        try
        {
            await _js.InvokeVoidAsync("localStorageRemoveItem", lsKeyOrderCurrentV2);
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Follows the same write-and-ignore-errors pattern as the order write, using the deals key.
    /// </summary>
    private async Task LocalStorageAvailableDealsV2UpsertAsync(List<DealDto> deals)
    {
        try
        {
            var jsonDeals = System.Text.Json.JsonSerializer.Serialize(deals, Json.Options);
            await _js.InvokeVoidAsync("localStorageSetItem", lsKeyAvailableDealsV2, jsonDeals);
        }
        catch (Exception ex)
        {
            
        }
    }

    /// <summary>
    /// Returns null when the deals entry is missing, blank or unreadable, which makes
    /// InitializeOrder store a fresh empty list.
    /// </summary>
    private async Task<List<DealDto>?> LocalStorageAvailableDealsV2GetAsync()
    {
        try
        {
            var jsonDeals = await _js.InvokeAsync<string>("localStorageGetItem", lsKeyAvailableDealsV2);
            if (string.IsNullOrWhiteSpace(jsonDeals))
            {
                return null;
            }

            return System.Text.Json.JsonSerializer.Deserialize<List<DealDto>>(jsonDeals, Json.Options);
        }
        catch (Exception ex)
        {
            return null;
        }
    }

    private async Task LocalStorageAvailableDealsV2ClearAsync()
    {
        try
        {
            await _js.InvokeVoidAsync("localStorageRemoveItem", lsKeyAvailableDealsV2);
        }
        catch (Exception ex)
        {
            
        }
    }

    /// <summary>
    /// Follows the same write-and-ignore-errors pattern, using the loyalty-voucher key.
    /// </summary>
    private async Task LocalStorageAvailableCustomerLoyaltyVouchersV2UpsertAsync(List<CustomerLoyaltyVoucherDto> customerLoyaltyVouchers)
    {
        try
        {
            var jsonVouchers = System.Text.Json.JsonSerializer.Serialize(customerLoyaltyVouchers, Json.Options);
            await _js.InvokeVoidAsync("localStorageSetItem", lsKeyAvailableCustomerLoyaltyVouchersV2, jsonVouchers);
        }
        catch (Exception ex)
        {
            
        }
    }

    private async Task<List<CustomerLoyaltyVoucherDto>?> LocalStorageAvailableCustomerLoyaltyVouchersV2GetAsync()
    {
        try
        {
            var jsonVouchers = await _js.InvokeAsync<string>("localStorageGetItem", lsKeyAvailableCustomerLoyaltyVouchersV2);
            if (string.IsNullOrWhiteSpace(jsonVouchers))
            {
                return null;
            }

            return System.Text.Json.JsonSerializer.Deserialize<List<CustomerLoyaltyVoucherDto>>(jsonVouchers, Json.Options);
        }
        catch (Exception ex)
        {
            return null;
        }
    }

    private async Task LocalStorageAvailableCustomerLoyaltyVouchersV2ClearAsync()
    {
        try
        {
            await _js.InvokeVoidAsync("localStorageRemoveItem", lsKeyAvailableCustomerLoyaltyVouchersV2);
        }
        catch (Exception ex)
        {

        }
    }

    #region order card payment

    private const string lsKeyOrderCardPaymentV2 = "orderCardPaymentV2";

    /// <summary>
    /// A separate copy of the order, stored under its own key, so it remains available after the
    /// current order is cleared.
    /// </summary>
    public OrderDto? OrderCardPayment { get; private set; }


    /// <summary>
    /// Copies the current order to the card-payment key, then reads it back. The current order is
    /// cleared only when that read succeeds, so a failed write leaves it in place. With no current
    /// order, any card payment already stored is loaded, and the current state is still cleared if
    /// one is found.
    /// </summary>
    public async Task CreateCardPaymentFromCurrentAndClearCurrent()
    {
        if (Order != null)
        {
            await LocalStorageOrderCardPaymentV2AddAsync(Order);
        }
        OrderCardPayment = await LocalStorageOrderCardPaymentV2GetAsync();
        if (OrderCardPayment != null)
        {
            await OrderClear();
        }
    }


    /// <summary>
    /// Reloads the card-payment copy from storage. The result is null when none is stored or it
    /// cannot be read.
    /// </summary>
    public async Task OrderCardPaymentGetAsync()
    {
        OrderCardPayment = await LocalStorageOrderCardPaymentV2GetAsync();
    }

    /// <summary>
    /// GetOrderAsync calls this whenever it starts a new order, so a stale card payment does not
    /// survive a change of outlet or expiry.
    /// </summary>
    public async Task OrderCardPaymentClearAsync()
    {
        OrderCardPayment = null;
        await LocalStorageOrderCardPaymentV2ClearAsync();
    }

    private async Task LocalStorageOrderCardPaymentV2ClearAsync()
    {
        try
        {
            await _js.InvokeVoidAsync("localStorageRemoveItem", lsKeyOrderCardPaymentV2);
        }
        catch (Exception ex)
        {

        }
    }

    private async Task LocalStorageOrderCardPaymentV2AddAsync(OrderDto order)
    {
        try
        {
            var jsonOrder = System.Text.Json.JsonSerializer.Serialize(order, Json.Options);
            await _js.InvokeVoidAsync("localStorageSetItem", lsKeyOrderCardPaymentV2, jsonOrder);
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Uses the same null-on-missing-or-error rule as the other reads.
    /// </summary>
    private async Task<OrderDto?> LocalStorageOrderCardPaymentV2GetAsync()
    {
        try
        {
            var jsonOrder = await _js.InvokeAsync<string>("localStorageGetItem", lsKeyOrderCardPaymentV2);
            if (string.IsNullOrWhiteSpace(jsonOrder))
            {
                return null;
            }

            return System.Text.Json.JsonSerializer.Deserialize<OrderDto>(jsonOrder, Json.Options);

        }
        catch (Exception ex)
        {
            return null;
        }
    }

    #endregion
}
