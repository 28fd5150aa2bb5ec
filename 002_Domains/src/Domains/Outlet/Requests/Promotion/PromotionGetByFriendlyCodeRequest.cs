/*
 * Request record with an outlet id and a string FriendlyCode, tagged IRequest, IAuthorizeOptional
 * and IOutletRequest.
 */
using Ralsara.Shared.Domains;
using Ralsara.Shared.Domains.Outlet;

namespace Ralsara.Shared.VendorApp.Domains.Outlet.Requests.Promotion;

public record PromotionGetByFriendlyCodeRequest(Guid OutletId, string FriendlyCode) : IRequest, IAuthorizeOptional, IOutletRequest;
