/*
 * Checks a reset link by its Guid alone, with no vendor or email supplied.
 */
using Ralsara.Shared.Domains;
using Ralsara.Shared.Domains.AuthenticationCustomer;

namespace Ralsara.Shared.VendorApp.Domains.Authentication.Requests;

public record PasswordResetLinkCustomerVerifyRequest(Guid PasswordResetLinkId) : IRequest, IAuthenticateCustomerRequest;
