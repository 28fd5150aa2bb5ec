/*
 * Fieldless query record for a customer's active orders; implements IAuthorize rather than
 * IAuthorizeOptional.
 */
using Ralsara.Shared.Domains;
using Ralsara.Shared.Domains.Order;

namespace Ralsara.Shared.VendorApp.Domains.Order.Requests;

public record OrderGetAllActiveForCustomerRequest() : IRequest, IOrderRequest, IAuthorize;
