/*
 * Positional record pairing a client Guid with a refresh token string.
 */
namespace Ralsara.Shared.Domains.AuthenticationClient.Requests;
public record AuthClientRefreshTokenRequest(Guid ClientId, string RefreshToken) : IRequest, IAuthenticateClientRequest;
