/*
 * Returns a postcode's position as latitude and longitude doubles.
 */
namespace Ralsara.Shared.Domains.Services.Requests;

public record CoordinatesGetFromPostcodeResponse(double Latitude, double Longitude) : IResponse;
