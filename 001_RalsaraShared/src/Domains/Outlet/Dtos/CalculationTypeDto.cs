/*
 * Describes a calculation type by integer Id, Name and display Symbol.
 */
namespace Ralsara.Shared.Domains.Outlet.Dtos;

public class CalculationTypeDto
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Symbol { get; set; }
}
