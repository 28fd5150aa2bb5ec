/*
 * Response record bundling a DealDto, a list of product Guids and a CustomerLoyaltyVoucherDto that
 * may be null.
 */
using Ralsara.Shared.Domains;
using Ralsara.Shared.Domains.Customer.Dtos;
using Ralsara.Shared.Domains.Outlet.Dtos;

namespace Ralsara.Shared.VendorApp.Domains.Outlet.Requests.Promotion;

public record PromotionGetByFriendlyCodeResponse(
    DealDto Deal,
    List<Guid> ProductIds,
    CustomerLoyaltyVoucherDto? CustomerLoyaltyVoucher
) : IResponse;
