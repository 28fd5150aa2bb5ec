/*
 * Positional record returning a JWT string and a refresh token string.
 */
namespace Ralsara.Shared.Domains.AuthenticationClient.Requests;
public record AuthClientRefreshTokenResponse(string JwtToken, string RefreshToken) : IResponse;
