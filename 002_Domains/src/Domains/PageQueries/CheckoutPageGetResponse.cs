/*
 * Immutable response carrying the checkout page's outlet, outlet choices, customer addresses and
 * deals.
 */
using Ralsara.Shared.Domains;
using Ralsara.Shared.Domains.Customer.Dtos;
using Ralsara.Shared.Domains.Outlet.Dtos;

namespace Ralsara.Shared.VendorApp.Domains.PageQueries;

/// <summary>
/// Outlet, OutletSelection and Deals may be null, while CustomerAddresses is always declared
/// non-null.
/// </summary>
public record CheckoutPageGetResponse(
    OutletDto? Outlet,
    List<OutletDtoForSelection>? OutletSelection,
    List<CustomerAddressDto> CustomerAddresses,
    List<DealDto>? Deals
) : IResponse;
