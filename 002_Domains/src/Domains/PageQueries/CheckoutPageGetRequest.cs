/*
 * Checkout page query request naming vendor and outlet; CustomerId may be null.
 */
using Ralsara.Shared.Domains;
using Ralsara.Shared.Domains.Order;

namespace Ralsara.Shared.VendorApp.Domains.PageQueries;

public record CheckoutPageGetRequest(Guid VendorId, Guid OutletId, Guid? CustomerId) : IRequest, IOrderRequest;
