/*
 * Service request asking for the coordinates of a given postcode.
 */
namespace Ralsara.Shared.Domains.Services.Requests;

public record CoordinatesGetFromPostcodeRequest(string Postcode) : IRequest, IServiceRequest;
