/*
 * Empty response record returned for customer registration; it carries no data.
 */
using Ralsara.Shared.Domains;

namespace Ralsara.Shared.VendorApp.Domains.Customer.Requests;

public record CustomerRegisterResponse() : IResponse;
