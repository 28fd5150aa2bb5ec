/*
 * Backs the outlet checkout page. After the first render it loads the logged-in user and the page
 * data (outlet, customer addresses, outlet selection and deals), then sends the outlet to child
 * components through the weak-reference messenger. The child components held in the Cmp properties
 * supply phone, guest, marketing and opening-hours input. The order-type, payment-type and address
 * setters update the shared OrderService order and re-render. Choosing a delivery address fills in
 * missing coordinates from the postcode, then asks the server for a delivery verdict that is
 * cached per address, basket total and expected time. Placing an order runs CreateOrderAsync,
 * which checks the shared state, picks one of eight request builders by customer-or-guest,
 * collection-or-delivery and cash-or-card, and posts the request; cash orders then clear the order
 * and go to tracking, while card orders pass the order id and payment secret to OrderService and
 * go to the card page.
 */
using CommunityToolkit.Mvvm.Messaging;
using Ralsara.Client.Vendor.Library.Pages.Outlet.Checkout.Components;
using Ralsara.Client.Vendor.Library.Services.Navigation;
using Ralsara.Client.Vendor.Library.Utils.ComponentMessages;
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Ralsara.Client.Vendor.Library.Utils.FormClasses;
using Ralsara.Shared.Definitions;
using Ralsara.Shared.Domains.Customer.Dtos;
using Ralsara.Shared.Domains.Order.Dtos;
using Ralsara.Shared.Domains.Outlet.Dtos;
using Ralsara.Shared.Domains.Services.Requests;
using Ralsara.Shared.Helpers;
using Ralsara.Shared.Utils;
using Ralsara.Shared.VendorApp.Domains.Order.Requests;
using Ralsara.Shared.VendorApp.Domains.PageQueries;
using Ralsara.Shared.VendorApp.Domains.Services.Requests;

namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Checkout;

public class CheckoutPageVM : PageVMBase
{
    #region CONSTRUCTOR & PAGE INITIALIZATION

    /// <summary>
    /// These component references are set from outside this class and stay null until then, so the
    /// order builders read them with ?. and treat a null form result as invalid input.
    /// </summary>
    internal CheckoutGuestForm? CmpGuestForm { set; get; }
    internal CheckoutMarketingPreferencesGuest? CmpMarketingPreferencesGuest { set; get; }
    internal CheckoutPhoneForm? CmpPhoneForm { set; get; }

    /// <summary>
    /// SetSelectedOrderType uses this with ! and no null check, so it must be set before the order
    /// type changes.
    /// </summary>
    internal CheckoutOpeningHours? CmpCheckoutOpeningHours { set; get; }

    internal CheckoutDeliveryAddressGuest? CmpCheckoutDeliveryAddressGuest { set; get; }

    /// <summary>
    /// OrderChanged forwards to this component and skips the call when it is null.
    /// </summary>
    internal CheckoutPaymentSelection? CmpCheckoutPaymentSelection { set; get; }

    /// <summary>
    /// The data load runs only on the first render; later renders go straight to the base call.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            #region PAGE DATA INIT

            // Setup Progress Bar
            ProgressStart();

            // Get the logged in user because we're using its values
            await GetLiuAsync();

            // Stops before loading page data when there is no order, because GetPageDataAsync
            // reads OrderService.Order.OutletId to build its request.
            if (NullChecker.IsNull(OrderService.Order))
            {
                ShowError("Order initialization failed!");
                return;
            }

            // Get the Rest of the page data
            var resultPageData = await GetPageDataAsync();
            // A failure from GetPageDataAsync (missing vendor info or a failed request) is shown,
            // and the page stays unloaded.
            if (resultPageData.IsNotSuccess())
            {
                ShowError(resultPageData);
                return;
            }

            // Set only after Outlet, CustomerAddresses and OutletSelection are filled, and before
            // the outlet is broadcast to components.
            IsLoaded = true;

            // Send messages to components
            // Outlet
            WeakReferenceMessenger.Default.Send(new OutletMessage(Outlet));

            // Procedures
            ProgressStop();

            // This check runs after loading and does not return, so the page stays loaded.
            // AddressGetDeliveryChargeAsync reads the outlet coordinates and address lines from
            // Outlet.Address, so delivery pricing depends on it.
            if (NullChecker.IsNull(Outlet.Address))
            {
                ShowError("Outlet Address is missing!");
            }

            #endregion
        }

        // Always call the base method last
        await base.OnAfterRenderAsync(firstRender);
    }

    #endregion

    #region PRIVATE-PROTECTED FUNCTIONALITY

    /// <summary>
    /// Fails without a request when vendor info is missing. Otherwise it posts one
    /// CheckoutPageGetRequest with the vendor id, the order's outlet id and Liu?.Id (null for a
    /// guest), copies the response into the page properties and adds the returned deals to the
    /// order service.
    /// </summary>
    private async Task<Result> GetPageDataAsync()
    {
        // Because of the ?., a null VendorService and a null VendorInfo both fail here.
        if (NullChecker.IsNull(VendorService?.VendorInfo))
        {
            return Result.Fail("Vendor information missing!");
        }

        var resultPage = await Was.PostAsync<CheckoutPageGetResponse>(new CheckoutPageGetRequest(
                                                                          VendorService.VendorInfo.VendorId, OrderService.Order.OutletId, Liu?.Id
                                                                      ));

        // Any request failure is replaced by a fixed message, so the server's own message is not
        // passed on.
        if (resultPage.IsNotSuccess())
        {
            return Result.Fail("Failed to load Page information!");
        }

        // Set outlet
        Outlet = resultPage.Data.Outlet;
        CustomerAddresses = resultPage.Data.CustomerAddresses;

        OutletSelection = resultPage.Data.OutletSelection;

        // Deals
        OrderService.AvailableDealsAddAutoOutlet(resultPage.Data.Deals);

        return Result.Ok();
    }

    #endregion

    #region HELPERS

    /// <summary>
    /// Filled from the page response in GetPageDataAsync.
    /// </summary>
    internal List<OutletDtoForSelection> OutletSelection { set; get; }

    /// <summary>
    /// Null until the page data loads. CreateOrderAsync checks it first, and the delivery-charge
    /// request and the order builders rely on it being set.
    /// </summary>
    internal OutletDto? Outlet { get; set; }

    /// <summary>
    /// Only GetPageDataAsync assigns this, through the private setter.
    /// </summary>
    internal List<CustomerAddressDto> CustomerAddresses { get; private set; }

    #endregion

    #region INTERNAL FUNCTIONALITY

    /// <summary>
    /// Pushes an order change down to the payment-selection component; nothing happens when that
    /// component is not set.
    /// </summary>
    public void OrderChanged()
    {
        CmpCheckoutPaymentSelection?.StateChanged();
    }

    /// <summary>
    /// Stores the choice on the shared order, then re-renders so the page reflects it.
    /// </summary>
    internal void SetSelectedPaymentType(PaymentTypeDto paymentType)
    {
        OrderService.OrderUpdatePaymentType(paymentType);
        StateHasChanged();
    }

    /// <summary>
    /// The order type decides the delivery cost. Switching to delivery re-prices the currently
    /// selected address, and any other type sets the cost to zero. The opening-hours list is
    /// rebuilt in both cases.
    /// </summary>
    internal void SetSelectedOrderType(OrderTypeDto orderType)
    {
        // This update must come first, because SetSelectedAddress checks the order's type and
        // zeroes the cost unless it is delivery.
        OrderService.OrderUpdateOrderType(orderType);

        // Delivery
        if (orderType == OrderTypeDefinitions.Delivery)
        {
            // SetSelectedAddress is async void and is not awaited. When it needs a server call,
            // the opening-hours rebuild and the re-render below run before the charge returns, and
            // SetSelectedAddress re-renders again when it finishes.
            SetSelectedAddress(SelectedAddress);
        }
        else
        {
            OrderService.OrderUpdateDeliveryCost(0);
        }

        // The ! means the component must already be set; a null reference here throws.
        CmpCheckoutOpeningHours!.InitOpeningHoursTimeList();

        StateHasChanged();
    }

    /// <summary>
    /// Holds the last address passed to SetSelectedAddress, with its delivery fields filled in. It
    /// is cleared to null when no address is given or the postcode lookup fails.
    /// </summary>
    public CustomerAddressDto? SelectedAddress { set; get; }

    /// <summary>
    /// Prices delivery for an address. It fills missing coordinates from the postcode, gets a
    /// verdict from AddressGetDeliveryChargeAsync, writes the verdict and a user message onto the
    /// address object, then stores it as SelectedAddress and sets the order's delivery cost from
    /// it. As async void, callers cannot await it.
    /// </summary>
    internal async void SetSelectedAddress(CustomerAddressDto? address)
    {
        // The tuple holds, in order: can deliver, distance in km, delivery charge and minimum
        // spend.
        Result<(bool, double, decimal, decimal)> resultDeliveryAddress;

        // Non-delivery orders carry no delivery cost, so this sets it to zero and leaves
        // SelectedAddress and the page as they are.
        if (OrderService.Order.OrderType?.Id != OrderTypeDefinitions.Delivery.Id)
        {
            OrderService.OrderUpdateDeliveryCost(0);
            return;
        }

        // A null address clears the selection and the cost, then re-renders.
        if (NullChecker.IsNull(address))
        {
            SelectedAddress = null;
            OrderService.OrderUpdateDeliveryCost(0);
            StateHasChanged();
            return;
        }

        // If address doesn't have longitude & latitude
        if (address.HasCoordinates() == false)
        {
            // Get it from postcode
            var resultGetCoords = await GetCoordinatesFromPostcodeAsync(address.Postcode);
            // A blank postcode and a failed lookup both land here. Calling this method again with
            // null passes the delivery check, reaches the null branch, clears the selection and
            // zeroes the cost.
            if (resultGetCoords.IsNotSuccess())
            {
                ShowError("Invalid Postcode");
                SetSelectedAddress(null);
                return;
            }

            // Set them in address
            address.Latitude = resultGetCoords.Data.Item1;
            address.Longitude = resultGetCoords.Data.Item2;
        }

        // Calculate the address delivery charge
        resultDeliveryAddress = await AddressGetDeliveryChargeAsync(address);

        // Fail Case
        if (resultDeliveryAddress.IsNotSuccess())
        {
            // Setting CanDeliver to null also disables the cached verdict, since the cache is only
            // used while CanDeliver has a value. The service message is kept on the address as its
            // error text.
            address.CanDeliver = null;
            address.DeliveryCharge = 0;
            address.Distance = 0;
            address.DeliveryChargeInfoMessage = "";
            address.DeliveryChargeErrorMessage = resultDeliveryAddress.Message;

            ShowError("Failed to get the delivery charge!");
        }
        // Success Case
        else
        {
            address.CanDeliver      = resultDeliveryAddress.Data.Item1;
            address.Distance        = resultDeliveryAddress.Data.Item2;
            address.DeliveryCharge  = resultDeliveryAddress.Data.Item3;
            address.MinSpend        = resultDeliveryAddress.Data.Item4;

            // Formatting example: a distance of 3.456 prints as 3.46 through the 0.00 format in
            // the message.
            if (address.CanDeliver == true)
            {
                address.DeliveryChargeInfoMessage  = $"You are {resultDeliveryAddress.Data.Item2:0.00}Km from the restaurant. Delivery Charge: £{address.DeliveryCharge}" ;
                address.DeliveryChargeErrorMessage  = "";
            }
            else if (address.CanDeliver == false)
            {
                // When delivery is refused, a basket total above the minimum spend means distance
                // is the reason; otherwise the minimum spend is reported. Example: a total of 12
                // against a minimum of 15 gives the minimum-spend message, and a total of 20 gives
                // the distance message. A total exactly equal to the minimum also gets the
                // minimum-spend message.
                if (OrderService.Order.ProductTotal > resultDeliveryAddress.Data.Item4)
                {
                    address.DeliveryChargeInfoMessage  = "";
                    address.DeliveryChargeErrorMessage  = $"You are {address.Distance:0.00}Km from the restaurant. Delivery is not available to the given address.";
                }
                else
                {
                    address.DeliveryChargeInfoMessage  = "";
                    address.DeliveryChargeErrorMessage  = $"Minimum spend for delivery is £{resultDeliveryAddress.Data.Item4}.";
                }
            }
        }

        // This runs after both success and failure. On failure the address is still selected with
        // a zero charge and a null CanDeliver, which every delivery order builder rejects.
        SelectedAddress = address;
        OrderService.OrderUpdateDeliveryCost(address.DeliveryCharge);

        StateHasChanged();
    }

    // The address, basket total and expected time that the cached delivery verdict was worked out for
    private (CustomerAddressDto, decimal, DateTimeOffset?) deliveryChargeCachedFor;

    /// <summary>
    /// Returns the delivery verdict for an address. It reuses the values already stored on the
    /// address when they were worked out for the same address, basket total and expected time;
    /// otherwise it posts a DeliveryChargeCalculateRequest with the outlet and customer address
    /// details and the basket total. Only a successful server call updates the cache key.
    /// </summary>
    private async Task<Result<(bool, double, decimal, decimal)>> AddressGetDeliveryChargeAsync(CustomerAddressDto? address)
    {
        // Null or invalid states
        if (NullChecker.IsNull(address))
        {
            return Result<(bool, double, decimal, decimal)>.Fail();
        }

        // Return Cache
        if (address.CanDeliver.HasValue && deliveryChargeCachedFor == (address, OrderService.Order.ProductTotal, ExpectedAt))
        {
            // A cache hit needs a stored verdict on the address and a matching key. The tuple ==
            // compares the three parts element by element, so a changed basket total or order time
            // forces a new request. Example: pricing the same address at a total of 20 and then 25
            // misses the cache the second time.
            return Result<(bool, double, decimal, decimal)>.OkData((address.CanDeliver.Value, address.Distance, address.DeliveryCharge, address.MinSpend));
        }

        // The whole point of this function
        if ((address.Latitude.HasValue == false) || (address.Longitude.HasValue == false))
        {
            // Coordinates are required for the calculation; SetSelectedAddress fills them from the
            // postcode before calling here.
            return Result<(bool, double, decimal, decimal)>.Fail();
        }

        // We need to know Expected time for order
        if (ExpectedAt.HasValue == false)
        {
            // ExpectedAt is sent in the request and is part of the cache key, so pricing fails
            // until an order time is chosen.
            return Result<(bool, double, decimal, decimal)>.Fail();
        }
        
        // Process
        ProgressStart();

        // Outlet and Outlet.Address are dereferenced with !, so this must run only after page data
        // has loaded an outlet that has an address.
        var resultCalculate = await Was.PostAsync<DeliveryChargeCalculateResponse>(new DeliveryChargeCalculateRequest(Outlet!.Id,
                                                                                                                      Outlet.Address!.Latitude,
                                                                                                                      Outlet.Address.Longitude,
                                                                                                                      Outlet.Address.Address1,
                                                                                                                      Outlet.Address.Address2,
                                                                                                                      Outlet.Address.City,
                                                                                                                      Outlet.Address.Postcode,
                                                                                                                      address.Latitude.Value,
                                                                                                                      address.Longitude.Value,
                                                                                                                      address.Address1,
                                                                                                                      address.Address2,
                                                                                                                      address.City,
                                                                                                                      address.Postcode,
                                                                                                                      ExpectedAt.Value,
                                                                                                                      OrderService.Order.ProductTotal
                                                                                                                   ));

        // The server message is passed on so that SetSelectedAddress can store it as the address's
        // error text.
        if (resultCalculate.IsNotSuccess())
        {
            ProgressStop();
            return Result<(bool, double, decimal, decimal)>.FailMessage(resultCalculate.Message);
        }

        // Procedures
        ProgressStop();
        // The key is recorded only after success. The returned values act as the cached data once
        // SetSelectedAddress writes them onto the address.
        deliveryChargeCachedFor = (address, OrderService.Order.ProductTotal, ExpectedAt);

        return Result<(bool, double, decimal, decimal)>.OkData((
                                                                   resultCalculate.Data.CanDeliver,
                                                                   resultCalculate.Data.Distance,
                                                                   resultCalculate.Data.DeliveryCharge,
                                                                   resultCalculate.Data.MinSpend
                                                               ));
    }

    #endregion

    #region PLACE ORDER

    #region HELPERS

    /// <summary>
    /// The chosen order time. While it is null, both delivery pricing and order creation fail.
    /// Because it is part of the delivery cache key, changing it makes cached verdicts miss.
    /// </summary>
    internal DateTimeOffset? ExpectedAt { set; get; }

    #endregion

    #region PUBLIC METHODS

    /// <summary>
    /// Cash path: checks that the order's payment type is cash, creates the order, clears the
    /// stored order and goes to order tracking with the new id.
    /// </summary>
    internal async void PlaceOrderAndPayWithCash()
    {
        // Compares by Id, so the order's stored payment type must carry the cash definition's Id.
        if (OrderService.Order.PaymentType?.Id != PaymentTypeDefinitions.Cash.Id)
        {
            ShowError("Invalid payment type!?");
            return;
        }

        ProgressStart();

        var resultCreate = await CreateOrderAsync(PaymentTypeDefinitions.Cash);

        if (resultCreate.IsNotSuccess())
        {
            ShowError(resultCreate);
            return;
        }

        // The order is cleared only after the server accepted it and before navigation, so a
        // failed create keeps the basket for another attempt.
        await OrderService.OrderClear();

        // NavigateToOrderTrack puts the id in the route only for guests.
        NavigateToOrderTrack(resultCreate.Data.OrderId.ToString());

        ProgressStop();
    }

    /// <summary>
    /// Card path: creates the order as a Stripe payment, then gives the new order id, the outlet's
    /// connected account id and the payment-intent client secret to OrderService and opens the card
    /// page. The order is not cleared here.
    /// </summary>
    internal async void PlaceOrderWithStripe()
    {
        ProgressStart();

        if (OrderService.Order.PaymentType?.Id != PaymentTypeDefinitions.Stripe.Id)
        {
            ShowError("Invalid payment type!?");
            return;
        }

        var resultCreate = await CreateOrderAsync(PaymentTypeDefinitions.Stripe);

        if (resultCreate.IsNotSuccess())
        {
            ShowError(resultCreate);
            return;
        }

        // Outlet is not null at this point, because CreateOrderAsync fails when it is; the create
        // response must carry the client secret used on the card page.
        OrderService.FinalizeForStripeCardPayment(
                                                  resultCreate.Data.OrderId, 
                                                  Outlet!.StripeConnectedAccountId, 
                                                  resultCreate.Data.PaymentIntentClientSecret
                                                  );

        NavM.NavigateTo(NavS.CheckoutCard, false, false);

        ProgressStop();
    }

    // Create the order
    internal string PaymentError { set; get; }
    /// <summary>
    /// Checks the page and order state, picks one of eight request builders from three flags, posts
    /// the built request and returns the server response. Validation and builder failures are shown
    /// with ShowError and return a plain Fail; a server failure instead stores its message in
    /// PaymentError without calling ShowError.
    /// </summary>
    internal async Task<Result<OrderCreateResponse>> CreateOrderAsync(PaymentTypeDto paymentType)
    {
        // Reset state
        PaymentError = string.Empty;

        if (NullChecker.IsNull(Outlet))
        {
            ShowError("Outlet is not initialized!");
            return Result<OrderCreateResponse>.Fail();
        }

        if (Outlet.OrderingEnabled == false)
        {
            ShowError("Outlet doesn't allow ordering!");
            return Result<OrderCreateResponse>.Fail();
        }

        if (NullChecker.IsNull(OrderService.Order))
        {
            ShowError("Order is not initialized!");
            return Result<OrderCreateResponse>.Fail();
        }

        if (NullChecker.IsNull(OrderService.Order.OrderType))
        {
            ShowError("Select an Order Type!");
            return Result<OrderCreateResponse>.Fail();
        }

        if (NullChecker.IsNull(OrderService.Order.PaymentType))
        {
            ShowError("Select a Payment Type!");
            return Result<OrderCreateResponse>.Fail();
        }

        if (ExpectedAt.HasValue == false)
        {
            ShowError("Choose a valid Order time!");
            return Result<OrderCreateResponse>.Fail();
        }

        // The order's amounts are verified before any request is built. The message is returned
        // without ShowError here; the public callers show it through ShowError(resultCreate).
        var resultVerify = OrderHelper.VerifyAmounts(OrderService.Order);
        if (resultVerify.IsNotSuccess())
        {
            return Result<OrderCreateResponse>.FailMessage(resultVerify.Message);
        }

        ProgressStart();

        // customerLogged and guest are opposites, so exactly one is true. The order-type flags
        // compare the objects with == against the definitions, while the payment flags compare by
        // Id; when none match, control falls through to the final else.
        var customerLogged     = NullChecker.IsNotNull(Liu);
        var guest              = NullChecker.IsNull(Liu);
        var orderingCollection = OrderService.Order.OrderType == OrderTypeDefinitions.Collection;
        var orderingDelivery   = OrderService.Order.OrderType == OrderTypeDefinitions.Delivery;
        // These flags use the paymentType argument, not the order's stored type; both public
        // callers pass the definition they have already matched against the order.
        var paymentCash        = paymentType?.Id == PaymentTypeDefinitions.Cash.Id;
        var paymentCard        = paymentType?.Id == PaymentTypeDefinitions.Stripe.Id;

        Result<OrderCreateRequest> resultRequest;

        // CUSTOMER & COLLECTION
        if (customerLogged && orderingCollection && paymentCash)
        {
            // ExpectedAt was checked above, so .Value has a value here.
            resultRequest = Create_Customer_Collection_Cash(Outlet, OrderService.Order, ExpectedAt!.Value);
        }
        else if (customerLogged && orderingCollection && paymentCard)
        {
            resultRequest = Create_Customer_Collection_Stripe(Outlet, OrderService.Order, ExpectedAt!.Value);
        }
        // CUSTOMER & DELIVERY
        else if (customerLogged && orderingDelivery && paymentCash)
        {
            // The delivery builders receive SelectedAddress, which may be null; each of them
            // rejects null and any address without a true CanDeliver.
            resultRequest = Create_Customer_Delivery_Cash(Outlet, OrderService.Order, SelectedAddress, ExpectedAt!.Value);
        }
        else if (customerLogged && orderingDelivery && paymentCard)
        {
            resultRequest = Create_Customer_Delivery_Stripe(Outlet, OrderService.Order, SelectedAddress, ExpectedAt!.Value);
        }
        // GUEST & COLLECTION
        else if (guest && orderingCollection && paymentCash)
        {
            resultRequest = Create_Guest_Collection_Cash(Outlet, OrderService.Order, ExpectedAt!.Value);
        }
        else if (guest && orderingCollection && paymentCard)
        {
            resultRequest = Create_Guest_Collection_Stripe(Outlet, OrderService.Order, ExpectedAt!.Value);
        }
        // GUEST & DELIVERY
        else if (guest && orderingDelivery && paymentCash)
        {
            resultRequest = Create_Guest_Delivery_Cash(Outlet, OrderService.Order, SelectedAddress, ExpectedAt!.Value);
        }
        else if (guest && orderingDelivery && paymentCard)
        {
            resultRequest = Create_Guest_Delivery_Stripe(Outlet, OrderService.Order, SelectedAddress, ExpectedAt!.Value);
        }
        else
        {
            // Reached when the order type is neither collection nor delivery, or the payment type
            // is neither cash nor card.
            ShowError("Invalid settings!");
            return Result<OrderCreateResponse>.Fail();
        }

        if (resultRequest.IsNotSuccess())
        {
            ShowError(resultRequest);
            return Result<OrderCreateResponse>.Fail();
        }

        // Posts the finished request. Callers read OrderId from the response and, for card orders,
        // PaymentIntentClientSecret.
        var resultCreate = await Was.PostAsync<OrderCreateResponse>(resultRequest.Data);

        if (resultCreate.IsNotSuccess())
        {
            // Keeps the server message for the page to display instead of calling ShowError.
            PaymentError = resultCreate.Message;

            ProgressStop();

            return Result<OrderCreateResponse>.Fail();
        }

        return resultCreate;
    }

    #region CUSTOMER & COLLECTION

    /// <summary>
    /// Builds a request for a logged-in customer collecting and paying cash. The outlet must allow
    /// collection and cash, a phone number must be given, and every selected product must be
    /// collectable. The order is then recalculated before its lists go into the base request, and
    /// the phone details are added last.
    /// </summary>
    private Result<OrderCreateRequest> Create_Customer_Collection_Cash(OutletDto outlet, OrderDto order, DateTimeOffset expectedAt)
    {
        if (outlet.CollectionEnabled == false)
        {
            return Result<OrderCreateRequest>.FailMessage("Collection is not allowed!");
        }

        if (outlet.AcceptsCash == false)
        {
            return Result<OrderCreateRequest>.FailMessage("Cash payment is not allowed!");
        }

        // A null result from GetPhoneInfo and an unset phone component both count as no phone
        // number.
        var phoneForm = CmpPhoneForm?.GetPhoneInfo();
        if (phoneForm == null)
        {
            return Result<OrderCreateRequest>.FailMessage("Enter valid phone number!");
        }

        // Loop all selected products and check if all are available for collection
        foreach (var selectedProduct in order.SelectedProducts)
        {
            // Stops at the first product that is not collectable and names it in the message.
            if (selectedProduct.AvailableForCollection == false)
            {
                return Result<OrderCreateRequest>
                    .FailMessage("Product: " + selectedProduct.Name + " is not available for collection!");
            }
        }

        // Recalculate runs only after every check passes, and before GetBase reads the order's
        // lists.
        OrderService.Recalculate();

        var request = OrderCreateRequest.GetBase(
                                                 outlet.Id,
                                                 OrderTypeDefinitions.Collection.Id,
                                                 PaymentTypeDefinitions.Cash.Id,
                                                 order.SelectedProducts,
                                                 order.SelectedDeals,
                                                 order.SelectedCustomerLoyaltyVouchers?.Select(q => q.Id).ToList(),
                                                 expectedAt
                                                 );

        OrderCreateRequest.ForCustomerCollectionCash(
                                                     request,

                                                     phoneForm.PhoneCountryCode,
                                                     phoneForm.PhoneNumber
                                                     );

        return Result<OrderCreateRequest>.OkData(request);
    }

    /// <summary>
    /// Same as the cash version, except that it checks AcceptsCard and builds the request with the
    /// Stripe id and helper.
    /// </summary>
    private Result<OrderCreateRequest> Create_Customer_Collection_Stripe(OutletDto outlet, OrderDto order, DateTimeOffset expectedAt)
    {
        if (outlet.CollectionEnabled == false)
        {
            return Result<OrderCreateRequest>.FailMessage("Collection is not allowed!");
        }

        if (outlet.AcceptsCard == false)
        {
            return Result<OrderCreateRequest>.FailMessage("Card payment is not allowed!");
        }

        var phoneForm = CmpPhoneForm?.GetPhoneInfo();
        if (phoneForm == null)
        {
            return Result<OrderCreateRequest>.FailMessage("Enter valid phone number!");
        }

        // Loop all selected products and check if all are available for collection
        foreach (var selectedProduct in order.SelectedProducts)
        {
            if (selectedProduct.AvailableForCollection == false)
            {
                return Result<OrderCreateRequest>
                    .FailMessage("Product: " + selectedProduct.Name + " is not available for collection!");
            }
        }

        OrderService.Recalculate();

        var request = OrderCreateRequest.GetBase(
                                                 outlet.Id,
                                                 OrderTypeDefinitions.Collection.Id,
                                                 PaymentTypeDefinitions.Stripe.Id,
                                                 order.SelectedProducts,
                                                 order.SelectedDeals,
                                                 order.SelectedCustomerLoyaltyVouchers?.Select(q => q.Id).ToList(),
                                                 expectedAt
                                                );

        OrderCreateRequest.ForCustomerCollectionStripe(
                                                      request,
                                               
                                                      phoneForm.PhoneCountryCode,
                                                      phoneForm.PhoneNumber
                                                      );

        return Result<OrderCreateRequest>.OkData(request);
    }

    #endregion

    #region CUSTOMER & DELIVERY

    /// <summary>
    /// Delivery request for a logged-in customer paying cash. Beyond the outlet and phone checks,
    /// it requires a selected address with a true CanDeliver verdict and deliverable products. The
    /// address's charge is reapplied to the order before recalculating, so the request carries the
    /// charge worked out in SetSelectedAddress.
    /// </summary>
    private Result<OrderCreateRequest> Create_Customer_Delivery_Cash(OutletDto outlet, OrderDto order, CustomerAddressDto address, DateTimeOffset expectedAt)
    {
        if (outlet.DeliveryEnabled == false)
        {
            return Result<OrderCreateRequest>.FailMessage("Delivery is not allowed!");
        }

        if (outlet.AcceptsCash == false)
        {
            return Result<OrderCreateRequest>.FailMessage("Cash payment is not allowed!");
        }

        if (NullChecker.IsNull(address))
        {
            return Result<OrderCreateRequest>.FailMessage("Select a valid delivery address!");
        }

        // The != true check rejects both false and null, so an address whose pricing failed or has
        // not run cannot be ordered to.
        if (address.CanDeliver != true)
        {
            return Result<OrderCreateRequest>.FailMessage("Delivery is not available for the selected address!");
        }

        var phoneForm = CmpPhoneForm?.GetPhoneInfo();
        if (phoneForm == null)
        {
            return Result<OrderCreateRequest>.FailMessage("Enter valid phone number!");
        }

        // Loop all selected products and check if all are available for delivery
        foreach (var selectedProduct in order.SelectedProducts)
        {
            if (selectedProduct.AvailableForDelivery == false)
            {
                return Result<OrderCreateRequest>
                    .FailMessage("Product: " + selectedProduct.Name + " is not available for delivery!");
            }
        }

        // The stored charge is set before Recalculate, and order.DeliveryCost is read afterwards
        // for the request.
        OrderService.OrderUpdateDeliveryCost(address.DeliveryCharge);
        OrderService.Recalculate();

        var request = OrderCreateRequest.GetBase(
                                                 outlet.Id,
                                                 OrderTypeDefinitions.Delivery.Id,
                                                 PaymentTypeDefinitions.Cash.Id,
                                                 order.SelectedProducts,
                                                 order.SelectedDeals,
                                                 order.SelectedCustomerLoyaltyVouchers?.Select(q => q.Id).ToList(),
                                                 expectedAt
                                                 );

        OrderCreateRequest.ForCustomerDeliveryCash(
                                                request,

                                                   
                                                   address,

                                                   phoneForm.PhoneCountryCode,
                                                   phoneForm.PhoneNumber,

                                                   order.DeliveryCost
                                                   );

        return Result<OrderCreateRequest>.OkData(request);
    }

    /// <summary>
    /// Card version of Create_Customer_Delivery_Cash; it differs only in the AcceptsCard check and
    /// the Stripe id and helper.
    /// </summary>
    private Result<OrderCreateRequest> Create_Customer_Delivery_Stripe(OutletDto outlet, OrderDto order, CustomerAddressDto address, DateTimeOffset expectedAt)
    {
        if (outlet.DeliveryEnabled == false)
        {
            return Result<OrderCreateRequest>.FailMessage("Delivery is not allowed!");
        }

        if (outlet.AcceptsCard == false)
        {
            return Result<OrderCreateRequest>.FailMessage("Card payment is not allowed!");
        }

        if (NullChecker.IsNull(address))
        {
            return Result<OrderCreateRequest>.FailMessage("Select a valid delivery address!");
        }

        if (address.CanDeliver != true)
        {
            return Result<OrderCreateRequest>.FailMessage("Delivery is not available for the selected address!");
        }

        var phoneForm = CmpPhoneForm?.GetPhoneInfo();
        if (phoneForm == null)
        {
            return Result<OrderCreateRequest>.FailMessage("Enter valid phone number!");
        }

        // Loop all selected products and check if all are available for delivery
        foreach (var selectedProduct in order.SelectedProducts)
        {
            if (selectedProduct.AvailableForDelivery == false)
            {
                return Result<OrderCreateRequest>
                    .FailMessage("Product: " + selectedProduct.Name + " is not available for delivery!");
            }
        }

        OrderService.OrderUpdateDeliveryCost(address.DeliveryCharge);
        OrderService.Recalculate();

        var request = OrderCreateRequest.GetBase(
                                                 outlet.Id,
                                                 OrderTypeDefinitions.Delivery.Id,
                                                 PaymentTypeDefinitions.Stripe.Id,
                                                 order.SelectedProducts,
                                                 order.SelectedDeals,
                                                 order.SelectedCustomerLoyaltyVouchers?.Select(q => q.Id).ToList(),
                                                 expectedAt
                                                 );

        OrderCreateRequest.ForCustomerDeliveryStripe(
                                                  request,
                                             

                                                     address,
                                                     
                                                     phoneForm.PhoneCountryCode,
                                                     phoneForm.PhoneNumber,

                                                     order.DeliveryCost
                                                     );

        return Result<OrderCreateRequest>.OkData(request);
    }

    #endregion

    #region GUEST & COLLECTION

    /// <summary>
    /// Guest collection with cash. Besides the outlet's collection and cash flags, it needs guest
    /// checkout enabled and cash allowed for guests. It takes name, email and phone from the guest
    /// form instead of the phone form.
    /// </summary>
    private Result<OrderCreateRequest> Create_Guest_Collection_Cash(OutletDto outlet, OrderDto order, DateTimeOffset expectedAt)
    {
        if (outlet.CollectionEnabled == false)
        {
            return Result<OrderCreateRequest>.FailMessage("Collection is not allowed!");
        }

        if (outlet.AcceptsCash == false)
        {
            return Result<OrderCreateRequest>.FailMessage("Cash payment is not allowed!");
        }

        if (outlet.EnableGuestCheckout == false)
        {
            return Result<OrderCreateRequest>.FailMessage("Guest checkout is not enabled!");
        }

        if (outlet.EnableCashPaymentsForGuestCheckout == false)
        {
            return Result<OrderCreateRequest>.FailMessage("Cash payment is not allowed for Guest checkout!");
        }

        // A null result from the guest form, or an unset form, rejects the order before the
        // product checks.
        var guestInfo = CmpGuestForm?.GetGuestInfo();
        if (guestInfo == null)
        {
            return Result<OrderCreateRequest>.FailMessage("Guest information is invalid!");
        }

        // Loop all selected products and check if all are available for collection
        foreach (var selectedProduct in order.SelectedProducts)
        {
            if (selectedProduct.AvailableForCollection == false)
            {
                return Result<OrderCreateRequest>
                    .FailMessage("Product: " + selectedProduct.Name + " is not available for collection!");
            }
        }

        // Marketing opt-ins default to false when the preferences component is not set; they are
        // added to the request after the guest details.
        var smsMarketing   = CmpMarketingPreferencesGuest?.SmsMarketing ?? false;
        var emailMarketing = CmpMarketingPreferencesGuest?.EmailMarketing ?? false;

        OrderService.Recalculate();

        var request = OrderCreateRequest.GetBase(
                                                 outlet.Id,
                                                 OrderTypeDefinitions.Collection.Id,
                                                 PaymentTypeDefinitions.Cash.Id,
                                                 order.SelectedProducts,
                                                 order.SelectedDeals,
                                                 order.SelectedCustomerLoyaltyVouchers?.Select(q => q.Id).ToList(),
                                                 expectedAt
                                                 );

        OrderCreateRequest.ForGuestCollectionCash(
                                               request,

                                               guestInfo.FirstName,
                                               guestInfo.LastName,
                                               guestInfo.Email,
                                               guestInfo.PhoneCountryCode,
                                               guestInfo.PhoneNumber
                                               );

        OrderCreateRequest.WithMarketingPreferences(request, smsMarketing, emailMarketing);

        return Result<OrderCreateRequest>.OkData(request);

    }

    /// <summary>
    /// Guest collection by card: checks guest checkout itself but not the guest cash flag, and
    /// builds a Stripe request.
    /// </summary>
    private Result<OrderCreateRequest> Create_Guest_Collection_Stripe(OutletDto outlet, OrderDto order, DateTimeOffset expectedAt)
    {
        if (outlet.CollectionEnabled == false)
        {
            return Result<OrderCreateRequest>.FailMessage("Collection is not allowed!");
        }

        if (outlet.AcceptsCard == false)
        {
            return Result<OrderCreateRequest>.FailMessage("Card payment is not allowed!");
        }

        if (outlet.EnableGuestCheckout == false)
        {
            return Result<OrderCreateRequest>.FailMessage("Guest checkout is not enabled!");
        }

        var guestInfo = CmpGuestForm?.GetGuestInfo();
        if (guestInfo == null)
        {
            return Result<OrderCreateRequest>.FailMessage("Guest information is invalid!");
        }

        // Loop all selected products and check if all are available for collection
        foreach (var selectedProduct in order.SelectedProducts)
        {
            if (selectedProduct.AvailableForCollection == false)
            {
                return Result<OrderCreateRequest>
                    .FailMessage("Product: " + selectedProduct.Name + " is not available for collection!");
            }
        }

        var smsMarketing   = CmpMarketingPreferencesGuest?.SmsMarketing ?? false;
        var emailMarketing = CmpMarketingPreferencesGuest?.EmailMarketing ?? false;
        
        OrderService.Recalculate();

        var request = OrderCreateRequest.GetBase(
                                                 outlet.Id,
                                                 OrderTypeDefinitions.Collection.Id,
                                                 PaymentTypeDefinitions.Stripe.Id,
                                                 order.SelectedProducts,
                                                 order.SelectedDeals,
                                                 order.SelectedCustomerLoyaltyVouchers?.Select(q => q.Id).ToList(),
                                                 expectedAt
                                                 );

        OrderCreateRequest.ForGuestCollectionStripe(
                                                  request,

                                                  guestInfo.FirstName,
                                                  guestInfo.LastName,
                                                  guestInfo.Email,
                                                  guestInfo.PhoneCountryCode,
                                                  guestInfo.PhoneNumber
                                                  );

        OrderCreateRequest.WithMarketingPreferences(request, smsMarketing, emailMarketing);

        return Result<OrderCreateRequest>.OkData(request);

    }

    #endregion

    #region GUEST & DELIVERY

    /// <summary>
    /// Guest delivery with cash. It runs every guest cash check, then the guest form, address and
    /// product delivery checks. The address's charge is reapplied before recalculating. This guest
    /// helper takes the delivery cost before the address, the reverse of the customer delivery
    /// helpers.
    /// </summary>
    private Result<OrderCreateRequest> Create_Guest_Delivery_Cash(OutletDto outlet, OrderDto order, CustomerAddressDto address, DateTimeOffset expectedAt)
    {
        if (outlet.DeliveryEnabled == false)
        {
            return Result<OrderCreateRequest>.FailMessage("Delivery is not allowed!");
        }

        if (outlet.AcceptsCash == false)
        {
            return Result<OrderCreateRequest>.FailMessage("Cash payment is not allowed!");
        }

        if (outlet.EnableGuestCheckout == false)
        {
            return Result<OrderCreateRequest>.FailMessage("Guest checkout is not enabled!");
        }

        if (outlet.EnableCashPaymentsForGuestCheckout == false)
        {
            return Result<OrderCreateRequest>.FailMessage("Cash payment is not allowed for Guest checkout!");
        }

        var guestInfo = CmpGuestForm?.GetGuestInfo();
        if (guestInfo == null)
        {
            return Result<OrderCreateRequest>.FailMessage("Guest information is invalid!");
        }

        if (NullChecker.IsNull(address))
        {
            return Result<OrderCreateRequest>.FailMessage("Select a valid delivery address!");
        }

        if (address.CanDeliver != true)
        {
            return Result<OrderCreateRequest>.FailMessage("Delivery is not available for the selected address!");
        }

        // Loop all selected products and check if all are available for delivery
        foreach (var selectedProduct in order.SelectedProducts)
        {
            if (selectedProduct.AvailableForDelivery == false)
            {
                return Result<OrderCreateRequest>
                    .FailMessage("Product: " + selectedProduct.Name + " is not available for delivery!");
            }
        }

        var smsMarketing   = CmpMarketingPreferencesGuest?.SmsMarketing ?? false;
        var emailMarketing = CmpMarketingPreferencesGuest?.EmailMarketing ?? false;
        
        OrderService.OrderUpdateDeliveryCost(address.DeliveryCharge);
        OrderService.Recalculate();

        var request = OrderCreateRequest.GetBase(
                                                 outlet.Id,
                                                 OrderTypeDefinitions.Delivery.Id,
                                                 PaymentTypeDefinitions.Cash.Id,
                                                 order.SelectedProducts,
                                                 order.SelectedDeals,
                                                 order.SelectedCustomerLoyaltyVouchers?.Select(q => q.Id).ToList(),
                                                 expectedAt
                                                 );

        OrderCreateRequest.ForGuestDeliveryCash(
                                             request,

                                             guestInfo.FirstName,
                                             guestInfo.LastName,
                                             guestInfo.Email,
                                             guestInfo.PhoneCountryCode,
                                             guestInfo.PhoneNumber,

                                             order.DeliveryCost,
                                             address
                                             );

        OrderCreateRequest.WithMarketingPreferences(request, smsMarketing, emailMarketing);

        return Result<OrderCreateRequest>.OkData(request);

    }

    /// <summary>
    /// Guest delivery by card: like the cash version but without the guest cash flag, and with the
    /// card check, the Stripe id and the Stripe helper.
    /// </summary>
    private Result<OrderCreateRequest> Create_Guest_Delivery_Stripe(OutletDto outlet, OrderDto order, CustomerAddressDto address, DateTimeOffset expectedAt)
    {
        if (outlet.DeliveryEnabled == false)
        {
            return Result<OrderCreateRequest>.FailMessage("Delivery is not allowed!");
        }

        if (outlet.AcceptsCard == false)
        {
            return Result<OrderCreateRequest>.FailMessage("Card payment is not allowed!");
        }

        if (outlet.EnableGuestCheckout == false)
        {
            return Result<OrderCreateRequest>.FailMessage("Guest checkout is not enabled!");
        }

        if (outlet.DeliveryEnabled == false)
        {
            return Result<OrderCreateRequest>.FailMessage("Delivery is not allowed!");
        }

        var guestInfo = CmpGuestForm?.GetGuestInfo();
        if (guestInfo == null)
        {
            return Result<OrderCreateRequest>.FailMessage("Guest information is invalid!");
        }

        if (NullChecker.IsNull(address))
        {
            return Result<OrderCreateRequest>.FailMessage("Select a valid delivery address!");
        }

        if (address.CanDeliver != true)
        {
            return Result<OrderCreateRequest>.FailMessage("Delivery is not available for the selected address!");
        }

        // Loop all selected products and check if all are available for delivery
        foreach (var selectedProduct in order.SelectedProducts)
        {
            if (selectedProduct.AvailableForDelivery == false)
            {
                return Result<OrderCreateRequest>
                    .FailMessage("Product: " + selectedProduct.Name + " is not available for delivery!");
            }
        }

        var smsMarketing   = CmpMarketingPreferencesGuest?.SmsMarketing ?? false;
        var emailMarketing = CmpMarketingPreferencesGuest?.EmailMarketing ?? false;
        
        OrderService.OrderUpdateDeliveryCost(address.DeliveryCharge);
        OrderService.Recalculate();

        var request = OrderCreateRequest.GetBase(
                                                 outlet.Id,
                                                 OrderTypeDefinitions.Delivery.Id,
                                                 PaymentTypeDefinitions.Stripe.Id,
                                                 order.SelectedProducts,
                                                 order.SelectedDeals,
                                                 order.SelectedCustomerLoyaltyVouchers?.Select(q => q.Id).ToList(),
                                                 expectedAt
                                                 );

        OrderCreateRequest.ForGuestDeliveryStripe(
                                               request,

                                               guestInfo.FirstName,
                                               guestInfo.LastName,
                                               guestInfo.Email,
                                               guestInfo.PhoneCountryCode,
                                               guestInfo.PhoneNumber,

                                               order.DeliveryCost,
                                               address
                                               );

        OrderCreateRequest.WithMarketingPreferences(request, smsMarketing, emailMarketing);

        return Result<OrderCreateRequest>.OkData(request);

    }

    #endregion

    /// <summary>
    /// Guests go to the tracking page with the order id in the path, while logged-in customers go
    /// to the plain tracking route.
    /// </summary>
    internal void NavigateToOrderTrack(string orderId = "")
    {
        // Guest
        if (Liu == null)
        {
            NavM.NavigateTo(NavS.OrderTrack + "/" + orderId);
            return;
        }

        // Customer
        NavM.NavigateTo(NavS.OrderTrack);
    }

    #endregion

    #endregion

    #region COORDINATES

    /// <summary>
    /// Turns a postcode into a (latitude, longitude) pair. A blank or whitespace postcode fails
    /// without a request, and a failed request gives a plain Fail, so SetSelectedAddress reports
    /// both as an invalid postcode. The returned parts are nullable, as the response provides them.
    /// </summary>
    private async Task<Result<(double?, double?)>> GetCoordinatesFromPostcodeAsync(string postcode)
    {
        // ReSharper disable once ConvertIfStatementToReturnStatement
        if (string.IsNullOrWhiteSpace(postcode))
        {
            return Result<(double?, double?)>.Fail();
        }

        var result = await Was.PostAsync<CoordinatesGetFromPostcodeResponse>(
            new CoordinatesGetFromPostcodeRequest(postcode)
        );

        // ReSharper disable once ConvertIfStatementToReturnStatement
        if (result.IsNotSuccess())
        {
            return Result<(double?, double?)>.Fail();
        }

        return Result<(double?, double?)>.OkData((result.Data.Latitude, result.Data.Longitude));
    }

    #endregion

}
