/*
 * Carries a vendor Guid plus Facebook access and refresh tokens for a customer sign-in.
 */
using Ralsara.Shared.Domains;
using Ralsara.Shared.Domains.AuthenticationCustomer;

namespace Ralsara.Shared.VendorApp.Domains.Authentication.Requests;

public record AuthenticateCustomerFacebookRequest(Guid VendorId, string FacebookAccessToken, string FacebookRefreshToken) : IRequest, IAuthenticateCustomerRequest;
