using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using Microsoft.AspNetCore.Components.Authorization;
using Ralsara.Shared.Infrastructure;
using Ralsara.Shared.Utils;

namespace Ralsara.Client.Vendor.Library.Services;

/// <summary>The logged-in customer, read from the JWT kept in <see cref="ITokenStorage"/>.</summary>
public class CustomAuthenticationStateProvider(ITokenStorage tokenStorage) : AuthenticationStateProvider
{
    public const string PhoneCountryCodeClaim = "phone_country_code";
    public const string PhoneNumberClaim = "phone_number";

    public override async Task<AuthenticationState> GetAuthenticationStateAsync()
    {
        var jwtToken = await tokenStorage.GetJwtTokenAsync();
        var claims = ReadClaims(jwtToken);
        // The authentication type "jwt" makes the identity authenticated, with "nameid" and "role"
        // as its name and role claims. An identity without a type counts as anonymous.
        var identity = claims == null ? new ClaimsIdentity() : new ClaimsIdentity(claims, "jwt", "nameid", "role");
        return new AuthenticationState(new ClaimsPrincipal(identity));
    }

    public async Task<Result<ClaimUser>> GetLoggedInUser()
    {
        var claims = ReadClaims(await tokenStorage.GetJwtTokenAsync());
        if (claims == null) { return Result<ClaimUser>.Fail("Not logged in!"); }

        // A missing claim reads as an empty string.
        string Value(string type) => claims.FirstOrDefault(c => c.Type == type)?.Value ?? "";
        // The user id must parse as a Guid, otherwise the user counts as logged out.
        if (!Guid.TryParse(Value("nameid"), out var id)) { return Result<ClaimUser>.Fail("Not logged in!"); }
        // An unparseable country code leaves it at 0.
        int.TryParse(Value(PhoneCountryCodeClaim), out var phoneCountryCode);

        return Result<ClaimUser>.OkData(new ClaimUser(id, Value("email"), Value("given_name"), Value("family_name"),
            phoneCountryCode, Value(PhoneNumberClaim)));
    }

    public async Task<Result> MarkUserAsAuthenticated(string jwtToken, string refreshToken)
    {
        // A token that cannot be parsed is rejected before anything is stored.
        if (ReadClaims(jwtToken) == null) { return Result.Fail("Invalid token received!"); }
        await tokenStorage.SetTokensAsync(jwtToken, refreshToken);
        // Listeners get a fresh read from storage, so they see the tokens just saved.
        NotifyAuthenticationStateChanged(GetAuthenticationStateAsync());
        return Result.Ok();
    }

    public async Task MarkUserAsLoggedOut()
    {
        await tokenStorage.RemoveTokensAsync();
        NotifyAuthenticationStateChanged(GetAuthenticationStateAsync());
    }

    private static List<Claim>? ReadClaims(string? jwtToken)
    {
        var handler = new JwtSecurityTokenHandler();
        // Returns null for an empty token or a non-JWT string, which callers treat as logged out.
        if (string.IsNullOrWhiteSpace(jwtToken) || !handler.CanReadToken(jwtToken)) { return null; }
        return handler.ReadJwtToken(jwtToken).Claims.ToList();
    }
}
