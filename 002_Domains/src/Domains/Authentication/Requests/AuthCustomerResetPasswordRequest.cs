/*
 * Asks to set a new password, naming the reset link by its Guid instead of by email or vendor.
 */
using Ralsara.Shared.Domains;
using Ralsara.Shared.Domains.AuthenticationCustomer;

namespace Ralsara.Shared.VendorApp.Domains.Authentication.Requests;

public record AuthCustomerResetPasswordRequest(Guid PasswordResetLinkId, string Password) : IRequest, IAuthenticateCustomerRequest;
