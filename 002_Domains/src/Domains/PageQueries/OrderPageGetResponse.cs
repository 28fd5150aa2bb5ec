/*
 * Immutable response holding the order page's outlet, menu and outlet choices, together with the
 * option groups, meal-or-size groups and deals.
 */
using Ralsara.Shared.Domains;
using Ralsara.Shared.Domains.Menu.Dtos;
using Ralsara.Shared.Domains.Outlet.Dtos;
using Ralsara.Shared.Helpers.Classes;

namespace Ralsara.Shared.VendorApp.Domains.PageQueries;

/// <summary>
/// Links between products, options, groups and deals come as flat Guid-pair lists.
/// ProductOptionGroupMappings alone uses GuidPairIndex rather than GuidPair. Only Outlet, Menu and
/// Deals are nullable.
/// </summary>
public record OrderPageGetResponse(
    OutletDto? Outlet,
    MenuDto? Menu,
    List<OutletDtoForSelection> OutletSelection,
    List<OptionGroupDto> OptionGroups,
    List<MealOrSizeGroupDto> MealOrSizeGroups,
    List<GuidPair> OptionOptionGroupMappings,
    List<GuidPairIndex> ProductOptionGroupMappings,
    List<GuidPair> ProductMealOrSizeGroupMappings,
    List<GuidPair> ProductDealMappings,
    List<GuidPair> MealOrSizeGroupOptionGroupMappings,
    List<DealDto>? Deals
) : IResponse;
