/*
 * Returns a JWT and a refresh token, both as plain strings.
 */
using Ralsara.Shared.Domains;

namespace Ralsara.Shared.VendorApp.Domains.Authentication.Requests;

public record AuthenticateCustomerFacebookResponse(string JwtToken, string RefreshToken) : IResponse;
