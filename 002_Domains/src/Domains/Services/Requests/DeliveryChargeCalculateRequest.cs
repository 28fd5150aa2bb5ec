/*
 * Request record carrying outlet and customer locations, the expected time and the order value for
 * a delivery charge calculation.
 */
using Ralsara.Shared.Domains;
using Ralsara.Shared.Domains.Services;

namespace Ralsara.Shared.VendorApp.Domains.Services.Requests;

/// <summary>
/// Arguments bind by position, so swapping two adjacent doubles or strings, such as latitude and
/// longitude, still compiles.
/// </summary>
public record DeliveryChargeCalculateRequest(
Guid OutletId,
double OutletAddressLatitude,
double OutletAddressLongitude,
string OutletAddress1,
string OutletAddress2,
string OutletCity,
string OutletPostcode,
double CustomerAddressLatitude,
double CustomerAddressLongitude,
string CustomerAddress1,
string CustomerAddress2,
string CustomerCity,
string CustomerAddressPostcode,
DateTimeOffset ExpectedAt,
decimal OrderValue) : IRequest, IServiceRequest;
