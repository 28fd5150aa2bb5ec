/*
 * Holds the fake API's in-memory state. The seeded lists and dictionaries have setters so they can
 * be filled from deserialised data. Orders, ContactMessages, RefreshTokens and PasswordResetLinks
 * are get-only lists that start empty and are changed in place, as the tests do when they clear
 * RefreshTokens or add to Orders.
 */
using Ralsara.Shared.Domains.Customer.Dtos;
using Ralsara.Shared.Domains.Menu.Dtos;
using Ralsara.Shared.Domains.Order.Dtos;
using Ralsara.Shared.Domains.Outlet.Dtos;
using Ralsara.Shared.Domains.Vendor.Dtos;
using Ralsara.Shared.Domains.Vendor.Dtos.CustomPage;
using Ralsara.Shared.Helpers.Classes;
using Ralsara.Shared.VendorApp.Domains.Authentication.Dtos;

namespace Ralsara.Api.Stub;

/// <summary>The stand-in's whole in-memory state, seeded from data.json.</summary>
public class StubData
{
    public string AppIdentification { get; set; } = "";
    public VendorInfoDto Vendor { get; set; } = null!;
    public List<IndexContentDto> IndexContents { get; set; } = [];
    public List<CustomPageDto> CustomPages { get; set; } = [];
    public List<StubOutlet> Outlets { get; set; } = [];
    public MenuDto Menu { get; set; } = null!;
    public List<OptionGroupDto> OptionGroups { get; set; } = [];
    public List<MealOrSizeGroupDto> MealOrSizeGroups { get; set; } = [];
    public List<GuidPair> OptionOptionGroupMappings { get; set; } = [];
    public List<GuidPairIndex> ProductOptionGroupMappings { get; set; } = [];
    public List<GuidPair> ProductMealOrSizeGroupMappings { get; set; } = [];
    public List<GuidPair> ProductDealMappings { get; set; } = [];
    public List<GuidPair> MealOrSizeGroupOptionGroupMappings { get; set; } = [];
    public List<DealDto> Deals { get; set; } = [];
    public List<StubCustomer> Customers { get; set; } = [];
    /// <summary>UK postcode (upper case, one space) to [latitude, longitude].</summary>
    public Dictionary<string, double[]> Postcodes { get; set; } = [];
    /// <summary>Facebook access tokens the sign-in stand-in accepts, with the person each stands for.</summary>
    public Dictionary<string, StubFacebookPerson> FacebookTokens { get; set; } = [];

    public List<StubOrder> Orders { get; } = [];
    public List<ContactMessageDto> ContactMessages { get; } = [];
    public List<(Guid CustomerId, CustomerRefreshTokenDto Token)> RefreshTokens { get; } = [];
    public List<(Guid CustomerId, CustomerPasswordResetLinkDto Link)> PasswordResetLinks { get; } = [];
}

public class StubOutlet : OutletDto
{
    public List<Guid> DealIds { get; set; } = [];
    public List<DeliveryChargeDto> DeliveryCharges { get; set; } = [];
    public PopupsAndBannersDto? PopupsAndBanners { get; set; }
}

public class StubCustomer : CustomerDto
{
    public Guid VendorId { get; set; }
    /// <summary>PBKDF2 hash as "salt:hash", both base64.</summary>
    public string PasswordHash { get; set; } = "";
    public List<CustomerLoyaltyVoucherDto> LoyaltyVouchers { get; set; } = [];
}

public record StubFacebookPerson(string Email, string FirstName, string LastName);

public record StubOrder(OrderDto Order, Guid VendorId, Guid? CustomerId);
