/*
 * Request and response pair for fetching a vendor's enabled index content entries by vendor id,
 * returned as a DTO list.
 */
using Ralsara.Shared.Domains.Vendor;
using System;
using Ralsara.Shared.Domains;
using Ralsara.Shared.Domains.Vendor.Dtos;

namespace Ralsara.Shared.VendorApp.Domains.Vendor.Requests.IndexContent;

public record IndexContentGetAllEnabledForVendorRequest(Guid VendorId) : IRequest, IVendorRequest;

public record IndexContentGetAllEnabledForVendorResponse(List<IndexContentDto> IndexContents) : IResponse;
