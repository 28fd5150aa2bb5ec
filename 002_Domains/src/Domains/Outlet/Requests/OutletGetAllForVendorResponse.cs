/*
 * Response record wrapping a list of OutletDto values as an IResponse.
 */
using Ralsara.Shared.Domains;
using Ralsara.Shared.Domains.Outlet.Dtos;

namespace Ralsara.Shared.VendorApp.Domains.Outlet.Requests;

public record OutletGetAllForVendorResponse(
    List<OutletDto> Outlets
    ) : IResponse;
