/*
 * Describes one menu category and its products for JSON transport, using short property names;
 * Products starts as an empty list.
 */
using System.Text.Json.Serialization;

namespace Ralsara.Shared.Domains.Menu.Dtos
{
    public class CategoryDto
    {
        [JsonPropertyName("id")] public Guid Id { get; set; }

        [JsonPropertyName("nm")] public string Name { get; set; }

        [JsonPropertyName("dsc")] public string Description { get; set; }

        [JsonPropertyName("do")] public int DisplayOrder { get; set; }

        /// <summary>
        /// Starts empty, but an explicit JSON null still sets it to null.
        /// </summary>
        [JsonPropertyName("ps")] public List<ProductDto> Products { get; set; } = new();
    }
}
