/*
 * Positional record returning a JWT string and a refresh token string.
 */
namespace Ralsara.Shared.Domains.AuthenticationCustomer.Requests;
public record AuthCustomerRefreshTokenResponse(string JwtToken, string RefreshToken) : IResponse;
