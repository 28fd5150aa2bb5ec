/*
 * Result of order creation: the new order id plus a payment-intent client secret string.
 */
using Ralsara.Shared.Domains;

namespace Ralsara.Shared.VendorApp.Domains.Order.Requests;

public record OrderCreateResponse(Guid OrderId, string PaymentIntentClientSecret) : IResponse;
