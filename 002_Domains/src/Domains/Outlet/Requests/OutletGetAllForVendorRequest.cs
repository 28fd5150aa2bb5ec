/*
 * Request record naming a vendor by id; IncludeDeals defaults to false when omitted.
 */
using Ralsara.Shared.Domains;
using Ralsara.Shared.Domains.Outlet;

namespace Ralsara.Shared.VendorApp.Domains.Outlet.Requests;

public record OutletGetAllForVendorRequest(Guid VendorId, bool IncludeDeals = false) : IRequest, IOutletRequest;
