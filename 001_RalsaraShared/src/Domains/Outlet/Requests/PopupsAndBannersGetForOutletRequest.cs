/*
 * Request naming the outlet whose popups and banners should be fetched.
 */
namespace Ralsara.Shared.Domains.Outlet.Requests;

public record PopupsAndBannersGetForOutletRequest(Guid OutletId) : IRequest, IOutletRequest;
