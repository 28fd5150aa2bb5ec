/*
 * Plain id, name and price record with no JSON name mapping.
 */
namespace Ralsara.Shared.Domains.Menu.Dtos;

public class MealOrSizeGroupCoreDto
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public decimal Price { get; set; }
}
