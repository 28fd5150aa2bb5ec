/*
 * Request record holding an outlet id plus a customer's name, email, phone and message text.
 */
using Ralsara.Shared.Domains;
using Ralsara.Shared.Domains.Outlet;

namespace Ralsara.Shared.VendorApp.Domains.Outlet.Requests.ContactMessage;

public record ContactMessageCreateRequest(
    Guid OutletId,
    string CustomerName,
    string CustomerEmail,
    string CustomerPhone,
    string Message
) : IRequest, IOutletRequest;
