/*
 * Async store for the JWT and refresh token, read and written by WebApiService.
 */
namespace Ralsara.Shared.Infrastructure;

public interface ITokenStorage
{
    Task<string> GetJwtTokenAsync();
    Task<string> GetRefreshTokenAsync();
    Task SetTokensAsync(string jwtToken, string refreshToken);
    Task RemoveTokensAsync();
}
