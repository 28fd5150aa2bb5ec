/*
 * Carries a meal or size group with its nested option groups for compact JSON transport.
 */
using System.Text.Json.Serialization;

namespace Ralsara.Shared.Domains.Menu.Dtos;

public class MealOrSizeGroupDto
{
    [JsonPropertyName("id")] public Guid Id { get; set; }
    [JsonPropertyName("nm")] public string Name { get; set; }
    [JsonPropertyName("pr")] public decimal Price { get; set; }
    [JsonPropertyName("plu")] public string Plu { get; set; }
    [JsonPropertyName("ogs")] public List<OptionGroupDto> OptionGroups { get; set; } = new();

    /// <summary>
    /// Treats Price as a surcharge on the product price, e.g. 8.50 plus 2.00 gives 10.50.
    /// </summary>
    public decimal GetPrice(decimal productPrice)
    {
        return productPrice + Price;
    }
}
