/*
 * Request record pairing a vendor id with a string FriendlyId, tagged IRequest and IOutletRequest.
 */
using Ralsara.Shared.Domains;
using Ralsara.Shared.Domains.Outlet;

namespace Ralsara.Shared.VendorApp.Domains.Outlet.Requests;

public record OutletGetByFriendlyIdRequest (Guid VendorId, string FriendlyId) : IRequest, IOutletRequest;
