/*
 * Immutable request record carrying outlet and order ids, tagged IRequest, IOrderRequest and
 * IAuthorize.
 */
using Ralsara.Shared.Domains;
using Ralsara.Shared.Domains.Order;

namespace Ralsara.Shared.VendorApp.Domains.Order.Requests;

public record OrderCloseByCustomerRequest(Guid OutletId, Guid OrderId) : IRequest, IOrderRequest, IAuthorize;
