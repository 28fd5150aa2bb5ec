/*
 * Sends request objects to the API as JSON POSTs and returns the deserialized Result<T>. PostAsync
 * attaches a bearer token according to IAuthorize or IAuthorizeOptional, builds the path from
 * Domain.GetDomain plus the request's class name, and turns exceptions into failed results.
 * CheckAndUpdateToken keeps the stored JWT while it has more than ten seconds left. Otherwise it
 * posts a refresh request through PostAsync, picked by HostingApp, and saves the new pair through
 * ITokenStorage.
 */
using Ralsara.Shared.Domains;
using Ralsara.Shared.Domains.AuthenticationClient.Requests;
using Ralsara.Shared.Domains.AuthenticationCustomer.Requests;
using Ralsara.Shared.Infrastructure;
using Ralsara.Shared.Utils;
using Ralsara.Shared.Utils.Extensions;
using Microsoft.Extensions.Logging;
using System.IdentityModel.Tokens.Jwt;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Security.Claims;
using System.Text.Json;

namespace Ralsara.Shared.ApiUtils;

public class WebApiService(
    ILogger<WebApiService> logger,
                IHttpClientFactory httpClientFactory,
                            ITokenStorage tokenStorage,
                            INavigationManager navigationManager)
{
    public const string HttpClientName = "WebApiService";
    private readonly ILogger<WebApiService> _logger = logger;
    private readonly IHttpClientFactory _httpClientFactory = httpClientFactory;
    private readonly ITokenStorage _tokenStorage = tokenStorage;
    private readonly INavigationManager _navigationManager = navigationManager;

    /// <summary>
    /// Process-wide value read by CheckAndUpdateToken; only "Vendor" and "VendorManager" send a
    /// refresh request, and any other value, including the default empty string, leaves the new
    /// tokens empty.
    /// </summary>
    public static string HostingApp { get; set; } = "";

    public async Task<Result<T>> PostAsync<T>(object request)
    {
        try {

            using var cts = new CancellationTokenSource();
            var ct = cts.Token;
            // The factory hands out a new client per call, so setting
            // DefaultRequestHeaders.Authorization below affects only this request.
            var httpClient = _httpClientFactory.CreateClient(HttpClientName);

            //check Authorization signature. if null then raise InsufficientPrivilege
            if (request is IAuthorize) {
                //this check also checks token expiry, and extends it if viable
                var token = await CheckAndUpdateToken();
                // A failed check returns InsufficientPrivilege before anything is sent.
                if (!token.IsSuccess()) {
                    return Result<T>.InsufficientPrivilege();
                }
                //add token
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token.Data.JwtToken);
            }
            else if (request is IAuthorizeOptional) {
                // Optional authorization adds the header only when a non-blank token is stored; a
                // storage failure yields "" and the request goes out without one.
                var bearerToken = await TryGetJwtToken();
                if (!string.IsNullOrWhiteSpace(bearerToken)) {
                    httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", bearerToken);
                }
            }

            string domain = Domain.GetDomain(request);

            // The relative path is the domain plus the runtime class name, so a type named X in
            // the order domain posts to "order/X".
            var response = await httpClient.PostAsJsonAsync(domain + "/" + request.GetType().Name, request, Json.Options, ct);

            // A non-success status is only logged; the body is still deserialized, so an error
            // response yields whatever Result<T> its body holds, and a body that is not valid JSON
            // throws into the catch below.
            if(!response.IsSuccessStatusCode) { _logger.LogError(response.ReasonPhrase); }
            return JsonSerializer.Deserialize<Result<T>>(
                                                  await response.Content.ReadAsStringAsync(ct), Json.Options)!;

        }
        catch (Exception ex) {
            // Any exception, including an unknown domain or unreadable JSON, becomes a failed
            // result whose message is the exception text.
            _logger.LogError(ex);
            return Result<T>.FailMessage(ex.Message);
        }
    }

    private async Task<string> TryGetJwtToken()
    {
        try {
            return await _tokenStorage.GetJwtTokenAsync();
        }
        catch (Exception ex) {
            _logger.LogError(ex);
            return "";
        }
    }

    /// <summary>
    /// Returns the raw JWT with its parsed form, refreshing first when needed; fails if either
    /// stored token is blank.
    /// </summary>
    public async Task<Result<(string JwtToken, JwtSecurityToken JwtSecurityToken)>> CheckAndUpdateToken()
    {
        try { 
        var jwtToken = await _tokenStorage.GetJwtTokenAsync();
        var refreshToken = await _tokenStorage.GetRefreshTokenAsync();

        if(string.IsNullOrWhiteSpace(jwtToken) || string.IsNullOrWhiteSpace(refreshToken)) {
            return Result<(string JwtToken, JwtSecurityToken JwtSecurityToken)>.Fail();
        }
            var handler = new JwtSecurityTokenHandler();
            var parsedToken = handler.ReadJwtToken(jwtToken);

            var expiryTime = parsedToken.ValidTo;
            var currentTime = DateTime.UtcNow;

            // Ten-second margin: a token expiring in 5 seconds is treated as expired and
            // refreshed, while one expiring in 60 seconds is returned unchanged.
            if(expiryTime > currentTime + TimeSpan.FromSeconds(10)) {
                return Result<(string JwtToken, JwtSecurityToken JwtSecurityToken)>.OkData((jwtToken, parsedToken));
            }

            // First throws if the "nameid" claim is absent and Guid.Parse throws if it is not a
            // GUID; both end in the catch below as Fail.
            var userId = parsedToken.Claims.First(c => c.Type == "nameid").Value;
            string newJwtToken = string.Empty;
            string newRefreshToken = string.Empty;  
            // A rejected refresh logs the user out and navigates to the login page before failing.
            if (HostingApp == "Vendor") {
                var refreshTokenRequest = new AuthCustomerRefreshTokenRequest(Guid.Parse(userId), refreshToken);
                var resultRefreshToken = await this.PostAsync<AuthCustomerRefreshTokenResponse>(refreshTokenRequest);

                if (!resultRefreshToken.IsSuccess()) { 
                    _navigationManager.LogoutAndNavigateToLogin();
                    return Result<(string JwtToken, JwtSecurityToken JwtSecurityToken)>.Fail(); 
                }

                newJwtToken = resultRefreshToken.Data.JwtToken;
                newRefreshToken = resultRefreshToken.Data.RefreshToken;
            }
            else if (HostingApp == "VendorManager") {
                var refreshTokenRequest = new AuthClientRefreshTokenRequest(Guid.Parse(userId), refreshToken);
                var resultRefreshToken = await this.PostAsync<AuthClientRefreshTokenResponse>(refreshTokenRequest);

                if (!resultRefreshToken.IsSuccess()) {
                    _navigationManager.LogoutAndNavigateToLogin();
                    return Result<(string JwtToken, JwtSecurityToken JwtSecurityToken)>.Fail();
                }

                newJwtToken = resultRefreshToken.Data.JwtToken;
                newRefreshToken = resultRefreshToken.Data.RefreshToken;
            }

            await _tokenStorage.SetTokensAsync(newJwtToken, newRefreshToken);
            var newToken = handler.ReadJwtToken(newJwtToken);

            return Result<(string JwtToken, JwtSecurityToken JwtSecurityToken)>.OkData((newJwtToken, newToken));
        }
        catch (Exception ex) {
            _logger.LogError(ex);
            return Result<(string JwtToken, JwtSecurityToken JwtSecurityToken)>.Fail();

        }
    }
}
