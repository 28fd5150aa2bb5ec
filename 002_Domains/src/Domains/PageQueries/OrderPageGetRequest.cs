/*
 * Names an order page by vendor Guid and outlet friendly id, usable as an IMenuRequest.
 */
using Ralsara.Shared.Domains;
using Ralsara.Shared.Domains.Menu;

namespace Ralsara.Shared.VendorApp.Domains.PageQueries;

public record OrderPageGetRequest(Guid VendorId, string OutletFriendlyId) : IRequest, IMenuRequest;
