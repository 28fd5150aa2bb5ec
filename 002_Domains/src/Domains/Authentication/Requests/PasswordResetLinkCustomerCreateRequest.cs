/*
 * Asks for a password reset link for the customer with this email under the given vendor.
 */
using Ralsara.Shared.Domains;
using Ralsara.Shared.Domains.AuthenticationCustomer;

namespace Ralsara.Shared.VendorApp.Domains.Authentication.Requests;

public record PasswordResetLinkCustomerCreateRequest(Guid VendorId, string Email) : IRequest, IAuthenticateCustomerRequest;
