/*
 * Builds the order-creation payload in two ways. System.Text.Json fills every property through the
 * attributed full constructor, while client code starts with GetBase, then calls one of the eight
 * static For* helpers and optionally WithMarketingPreferences to fill the fulfilment, payer and
 * contact fields. The helpers change the instance passed in through private setters, so call order
 * matters: later calls overwrite the phone, address and charge set by earlier ones, and nothing
 * resets IsGuest to false once a guest helper has run. Outlet, types, items, deals, vouchers and
 * time are fixed at construction.
 */
using System.Text.Json.Serialization;
using Ralsara.Shared.Domains;
using Ralsara.Shared.Domains.Customer.Dtos;
using Ralsara.Shared.Domains.Order;
using Ralsara.Shared.Domains.Order.Dtos;

namespace Ralsara.Shared.VendorApp.Domains.Order.Requests;

public class OrderCreateRequest : IRequest, IOrderRequest, IAuthorizeOptional
{
    /// <summary>
    /// System.Text.Json calls this constructor when deserializing, so every property, including the
    /// guest, address and marketing fields, comes from the payload. Parameter names must match
    /// property names for binding to work.
    /// </summary>
    [JsonConstructor]
    public OrderCreateRequest(
        Guid outletId,
        int orderTypeId,
        int paymentTypeId,
        List<SelectedProductDto> products,
        List<SelectedDealDto> deals,
        List<Guid> customerLoyaltyVoucherIds,
        DateTimeOffset expectedAt,
        CustomerAddressDto address,
        bool isGuest,
        string guestFirstName,
        string guestLastName,
        string guestEmail,
        int phoneCountryCode,
        string phoneNumber,
        decimal deliveryCharge,
        bool smsMarketing,
        bool emailMarketing
    )
    {
        OutletId = outletId;
        OrderTypeId = orderTypeId;
        PaymentTypeId = paymentTypeId;
        Products = products;
        Deals = deals;
        CustomerLoyaltyVoucherIds = customerLoyaltyVoucherIds;
        ExpectedAt = expectedAt;
        Address = address;
        IsGuest = isGuest;
        GuestFirstName = guestFirstName;
        GuestLastName = guestLastName;
        GuestEmail = guestEmail;
        PhoneCountryCode = phoneCountryCode;
        PhoneNumber = phoneNumber;
        DeliveryCharge = deliveryCharge;
        SmsMarketing = smsMarketing;
        EmailMarketing = emailMarketing;
    }

    /// <summary>
    /// Core-only constructor used by GetBase. Address and the guest fields stay null,
    /// PhoneCountryCode and DeliveryCharge stay 0, and both marketing flags stay false until a
    /// helper sets them.
    /// </summary>
    public OrderCreateRequest(
        Guid outletId,
        int orderTypeId,
        int paymentTypeId,
        List<SelectedProductDto> products,
        List<SelectedDealDto> deals,
        List<Guid> customerLoyaltyVoucherIds,
        DateTimeOffset expectedAt
    )
    {
        OutletId = outletId;
        OrderTypeId = orderTypeId;
        PaymentTypeId = paymentTypeId;
        Products = products;
        Deals = deals;
        CustomerLoyaltyVoucherIds = customerLoyaltyVoucherIds;
        ExpectedAt = expectedAt;
        // Explicit even though false is already the default. The customer helpers rely on this
        // value because they never set IsGuest.
        IsGuest = false;
    }

    public Guid OutletId { get; }

    public int OrderTypeId { get; }

    public int PaymentTypeId { get; }

    /// <summary>
    /// Get-only, but the constructor stores the caller's list reference itself, so the list's
    /// contents can still change after construction.
    /// </summary>
    public List<SelectedProductDto> Products { get; }

    public List<SelectedDealDto> Deals { get; }

    public List<Guid> CustomerLoyaltyVoucherIds { get; }

    public DateTimeOffset ExpectedAt { get; }

    /// <summary>
    /// Private setters let the static helpers below fill these after construction, while other code
    /// can only read them.
    /// </summary>
    public CustomerAddressDto? Address { get; private set; }

    public decimal DeliveryCharge { get; private set; }

    public bool IsGuest { get; private set; }

    public string? GuestFirstName { get; private set; }

    public string? GuestLastName { get; private set; }

    public string? GuestEmail { get; private set; }

    public int PhoneCountryCode { get; private set; }

    public string? PhoneNumber { get; private set; }

    public bool SmsMarketing { get; private set; }

    public bool EmailMarketing { get; private set; }

    /// <summary>
    /// Entry point for the builder path. It returns a request with only the core fields set, ready
    /// to be passed to one For* helper.
    /// </summary>
    public static OrderCreateRequest GetBase(
        Guid outletId,
        int orderTypeId,
        int paymentTypeId,
        List<SelectedProductDto> products,
        List<SelectedDealDto> deals,
        List<Guid> customerLoyaltyVoucherIds,
        DateTimeOffset expectedAt
    ) =>
        new(
            outletId,
            orderTypeId,
            paymentTypeId,
            products,
            deals,
            customerLoyaltyVoucherIds,
            expectedAt
        );

    /// <summary>
    /// Sets only the phone. Address stays null and DeliveryCharge stays 0, as the short constructor
    /// left them.
    /// </summary>
    public static void ForCustomerCollectionCash(
        OrderCreateRequest request,
        int phoneCountryCode,
        string phoneNumber
    )
    {
        request.PhoneCountryCode = phoneCountryCode;
        request.PhoneNumber = phoneNumber;
    }

    /// <summary>
    /// Same body as ForCustomerCollectionCash, so the stored data does not depend on which of the
    /// two is called. Payment type comes only from the PaymentTypeId given at construction.
    /// </summary>
    public static void ForCustomerCollectionStripe(
        OrderCreateRequest request,
        int phoneCountryCode,
        string phoneNumber
    )
    {
        request.PhoneCountryCode = phoneCountryCode;
        request.PhoneNumber = phoneNumber;
    }

    /// <summary>
    /// Sets address, charge and phone but not IsGuest, so the request keeps IsGuest false from the
    /// short constructor and the guest names stay null.
    /// </summary>
    public static void ForCustomerDeliveryCash(
        OrderCreateRequest request,
        CustomerAddressDto address,
        int phoneCountryCode,
        string phoneNumber,
        decimal deliveryCharge
    )
    {
        request.Address = address;
        request.DeliveryCharge = deliveryCharge;
        request.PhoneCountryCode = phoneCountryCode;
        request.PhoneNumber = phoneNumber;
    }

    /// <summary>
    /// Identical to ForCustomerDeliveryCash. Parameter order here is address, phone, then charge.
    /// </summary>
    public static void ForCustomerDeliveryStripe(
        OrderCreateRequest request,
        CustomerAddressDto address,
        int phoneCountryCode,
        string phoneNumber,
        decimal deliveryCharge
    )
    {
        request.Address = address;
        request.DeliveryCharge = deliveryCharge;
        request.PhoneCountryCode = phoneCountryCode;
        request.PhoneNumber = phoneNumber;
    }

    /// <summary>
    /// Flags the request as a guest order and stores the guest identity and phone. Address and
    /// charge are left untouched, so values from an earlier delivery helper would remain.
    /// </summary>
    public static void ForGuestCollectionCash(
        OrderCreateRequest request,
        string guestFirstName,
        string guestLastName,
        string guestEmail,
        int phoneCountryCode,
        string phoneNumber
    )
    {
        request.IsGuest = true;
        request.GuestFirstName = guestFirstName;
        request.GuestLastName = guestLastName;
        request.GuestEmail = guestEmail;
        request.PhoneCountryCode = phoneCountryCode;
        request.PhoneNumber = phoneNumber;
    }

    /// <summary>
    /// Same body as ForGuestCollectionCash.
    /// </summary>
    public static void ForGuestCollectionStripe(
        OrderCreateRequest request,
        string guestFirstName,
        string guestLastName,
        string guestEmail,
        int phoneCountryCode,
        string phoneNumber
    )
    {
        request.IsGuest = true;
        request.GuestFirstName = guestFirstName;
        request.GuestLastName = guestLastName;
        request.GuestEmail = guestEmail;
        request.PhoneCountryCode = phoneCountryCode;
        request.PhoneNumber = phoneNumber;
    }

    /// <summary>
    /// Example: GetBase(...) followed by ForGuestDeliveryCash(r, "first", "last", "email", 44,
    /// "0123", 3.50m, addr) leaves IsGuest true, DeliveryCharge 3.50 and Address addr. Here
    /// deliveryCharge comes before address, the reverse of the customer delivery helpers.
    /// </summary>
    public static void ForGuestDeliveryCash(
        OrderCreateRequest request,
        string guestFirstName,
        string guestLastName,
        string guestEmail,
        int phoneCountryCode,
        string phoneNumber,
        decimal deliveryCharge,
        CustomerAddressDto address
    )
    {
        request.IsGuest = true;
        request.GuestFirstName = guestFirstName;
        request.GuestLastName = guestLastName;
        request.GuestEmail = guestEmail;
        request.PhoneCountryCode = phoneCountryCode;
        request.PhoneNumber = phoneNumber;
        request.Address = address;
        request.DeliveryCharge = deliveryCharge;
    }

    /// <summary>
    /// Same body as ForGuestDeliveryCash, with the same parameter order.
    /// </summary>
    public static void ForGuestDeliveryStripe(
        OrderCreateRequest request,
        string guestFirstName,
        string guestLastName,
        string guestEmail,
        int phoneCountryCode,
        string phoneNumber,
        decimal deliveryCharge,
        CustomerAddressDto address
    )
    {
        request.IsGuest = true;
        request.GuestFirstName = guestFirstName;
        request.GuestLastName = guestLastName;
        request.GuestEmail = guestEmail;
        request.PhoneCountryCode = phoneCountryCode;
        request.PhoneNumber = phoneNumber;
        request.Address = address;
        request.DeliveryCharge = deliveryCharge;
    }

    /// <summary>
    /// Independent of the For* helpers and may be called before or after them. It changes only the
    /// two flags, which otherwise stay false on the builder path.
    /// </summary>
    public static void WithMarketingPreferences(
        OrderCreateRequest request,
        bool smsMarketing,
        bool emailMarketing
    )
    {
        request.SmsMarketing = smsMarketing;
        request.EmailMarketing = emailMarketing;
    }
}
