/*
 * Holds a menu with its categories and lets callers find a product anywhere in the menu by id.
 */
using System.Text.Json.Serialization;

namespace Ralsara.Shared.Domains.Menu.Dtos;

public class MenuDto
{
    [JsonPropertyName("id")] public Guid Id { get; set; }
    [JsonPropertyName("nm")] public string Name { get; set; }
    [JsonPropertyName("ia")] public bool IsActive { get; set; }

    [JsonPropertyName("cts")] public List<CategoryDto> Categories { get; set; } = new();    

    /// <summary>
    /// Searches every category in list order and returns the first matching product. It returns
    /// null if Categories is null or no id matches, and it skips categories whose Products is null.
    /// </summary>
    public ProductDto GetProduct(Guid productId)
    {
        if (Categories is null)
            return null;

        foreach (var category in Categories)
        {
            if (category.Products is not null)
            {
                foreach (var product in category.Products)
                {
                    if (product.Id == productId)
                    {
                        return product;
                    }
                }
            }
        }
        return null;
    }
}
