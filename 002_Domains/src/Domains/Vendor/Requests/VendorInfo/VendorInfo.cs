/*
 * Request and response pair that looks up vendor info by platform id and app identification
 * string.
 */
using Ralsara.Shared.Domains.Vendor;
using Ralsara.Shared.Domains.Vendor.Dtos;
using Ralsara.Shared.Domains;

namespace Ralsara.Shared.VendorApp.Domains.Vendor.Requests.VendorInfo;

public record VendorInfoGetRequest(int PlatformId, string AppIdentification) : IRequest, IVendorRequest;
public record VendorInfoGetResponse(VendorInfoDto VendorInfo) : IResponse;
