/*
 * Custom page lookup result, where CustomPage may be null.
 */
using Ralsara.Shared.Domains.Vendor.Dtos.CustomPage;
using Ralsara.Shared.Domains;

namespace Ralsara.Shared.VendorApp.Domains.Vendor.Requests.CustomPage;

public record CustomPageGetResponse(CustomPageDto? CustomPage) : IResponse;
