/*
 * Payment type with id, name, display name and icon name.
 */
namespace Ralsara.Shared.Domains.Order.Dtos;

public class PaymentTypeDto
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string DisplayName { get; set; }
    public string IconName { get; set; }
}
