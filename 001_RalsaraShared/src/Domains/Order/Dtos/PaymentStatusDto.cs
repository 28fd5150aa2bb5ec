/*
 * Id and name pair for a payment status value.
 */
namespace Ralsara.Shared.Domains.Order.Dtos;

public class PaymentStatusDto
{
    public int Id { get; set; }
    public string Name { get; set; }
}
