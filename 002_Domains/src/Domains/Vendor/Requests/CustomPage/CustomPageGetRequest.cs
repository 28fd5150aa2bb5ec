/*
 * Requests a vendor's custom page by an integer page type identifier.
 */
using Ralsara.Shared.Domains;
using Ralsara.Shared.Domains.Vendor;

namespace Ralsara.Shared.VendorApp.Domains.Vendor.Requests.CustomPage;

public record CustomPageGetRequest(Guid VendorId, int CustomPageTypeId) : IRequest, IVendorRequest;
