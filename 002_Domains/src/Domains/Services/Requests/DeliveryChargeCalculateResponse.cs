/*
 * Delivery charge result: whether delivery is possible, the distance, the charge and the minimum
 * spend.
 */
using Ralsara.Shared.Domains;

namespace Ralsara.Shared.VendorApp.Domains.Services.Requests;

public record DeliveryChargeCalculateResponse(
bool CanDeliver,
double Distance,
decimal DeliveryCharge,
decimal MinSpend) : IResponse;
