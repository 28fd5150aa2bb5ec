using Blazored.LocalStorage;
using Ralsara.Shared.Infrastructure;

namespace Ralsara.Client.Vendor.Library.Services;

/// <summary>Keeps the customer's JWT and refresh token in the browser's local storage.</summary>
public class TokenStorage(ILocalStorageService localStorage) : ITokenStorage
{
    /// <summary>
    /// Changing these key names leaves already stored tokens unread, so users would have to sign in
    /// again.
    /// </summary>
    private const string JwtTokenKey = "jwtToken";
    private const string RefreshTokenKey = "refreshToken";

    /// <summary>
    /// A missing token gives an empty string, never null.
    /// </summary>
    public async Task<string> GetJwtTokenAsync() => await localStorage.GetItemAsync<string>(JwtTokenKey) ?? "";

    public async Task<string> GetRefreshTokenAsync() => await localStorage.GetItemAsync<string>(RefreshTokenKey) ?? "";

    /// <summary>
    /// Two separate writes; the JWT is written first.
    /// </summary>
    public async Task SetTokensAsync(string jwtToken, string refreshToken)
    {
        await localStorage.SetItemAsync(JwtTokenKey, jwtToken);
        await localStorage.SetItemAsync(RefreshTokenKey, refreshToken);
    }

    public async Task RemoveTokensAsync()
    {
        await localStorage.RemoveItemAsync(JwtTokenKey);
        await localStorage.RemoveItemAsync(RefreshTokenKey);
    }
}
