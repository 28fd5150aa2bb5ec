/*
 * Plain data holder for a billed item: a decimal price, a DateOnly start and end, and a one-off
 * payment flag.
 */
namespace Ralsara.Shared.Domains.Billing.Dtos;
public class BillingItemDto
{

    public Guid Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public decimal Price { get; set; }
    public DateOnly StartDate { get; set; }
    public DateOnly EndDate { get; set; }
    public bool IsOneOffPayment { get; set; }

}
