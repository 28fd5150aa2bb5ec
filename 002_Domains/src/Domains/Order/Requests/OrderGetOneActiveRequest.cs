/*
 * Query for a single active order, identified by vendor id and order id.
 */
using Ralsara.Shared.Domains;
using Ralsara.Shared.Domains.Order;

namespace Ralsara.Shared.VendorApp.Domains.Order.Requests;

public record OrderGetOneActiveRequest(
    Guid VendorId,
    Guid OrderId
) : IRequest, IOrderRequest;
