/*
 * Memberless response record whose only role is implementing IResponse.
 */
using Ralsara.Shared.Domains;

namespace Ralsara.Shared.VendorApp.Domains.Outlet.Requests.ContactMessage;

public record ContactMessageCreateResponse : IResponse;
