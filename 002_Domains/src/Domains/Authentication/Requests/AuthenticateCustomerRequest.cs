/*
 * Email and password sign-in request for a customer, scoped to one vendor by Guid.
 */
using Ralsara.Shared.Domains;
using Ralsara.Shared.Domains.AuthenticationCustomer;

namespace Ralsara.Shared.VendorApp.Domains.Authentication.Requests;

public record AuthenticateCustomerRequest(Guid VendorId, string Email, string Password) : IRequest, IAuthenticateCustomerRequest;
