/*
 * Carries a vendor id, customer names, email, phone as country code plus number, and a password
 * for registration.
 */
using Ralsara.Shared.Domains;
using Ralsara.Shared.Domains.Customer;

namespace Ralsara.Shared.VendorApp.Domains.Customer.Requests;

public record CustomerRegisterRequest(
    Guid VendorId,
    string FirstName,
    string LastName,
    string Email,
    int PhoneCountryCode,
    string PhoneNumber,
    string Password
) : IRequest, ICustomerRequest;
