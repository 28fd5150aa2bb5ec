/*
 * Plain data holder for a named VAT rate with a decimal Percentage.
 */
namespace Ralsara.Shared.Domains.Common.Dtos;
public class VATDto
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public decimal Percentage { get; set; }
}
