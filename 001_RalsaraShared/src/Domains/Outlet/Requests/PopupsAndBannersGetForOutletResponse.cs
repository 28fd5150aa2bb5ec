/*
 * Response wrapping the popups and banners data returned for an outlet.
 */
using Ralsara.Shared.Domains.Outlet.Dtos;

namespace Ralsara.Shared.Domains.Outlet.Requests;

public record PopupsAndBannersGetForOutletResponse(PopupsAndBannersDto PopupsAndBanners) : IResponse;
