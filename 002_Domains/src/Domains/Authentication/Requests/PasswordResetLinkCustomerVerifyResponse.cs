/*
 * Returns only the email tied to the verified reset link.
 */
using Ralsara.Shared.Domains;

namespace Ralsara.Shared.VendorApp.Domains.Authentication.Requests;

public record PasswordResetLinkCustomerVerifyResponse(string Email) : IResponse;
