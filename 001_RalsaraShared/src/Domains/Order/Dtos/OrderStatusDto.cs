/*
 * Id and name pair for an order status value.
 */
namespace Ralsara.Shared.Domains.Order.Dtos;

public class OrderStatusDto
{
    public int Id { get; set; }
    public string Name { get; set; }
}
