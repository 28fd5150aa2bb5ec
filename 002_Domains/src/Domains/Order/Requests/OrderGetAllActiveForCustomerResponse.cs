/*
 * Response that wraps the list of active orders as OrderDto items.
 */
using Ralsara.Shared.Domains;
using Ralsara.Shared.Domains.Order.Dtos;

namespace Ralsara.Shared.VendorApp.Domains.Order.Requests;

public record OrderGetAllActiveForCustomerResponse(List<OrderDto> Orders) : IResponse;
