/*
 * Deserialises one menu item from camelCase JSON keys, with nested modifiers, images and
 * nutritional values. Price and Servings are plain integers, and a missing numeric or boolean key
 * leaves zero or false, which cannot be told apart from an explicit zero or false.
 */
using System.Text.Json.Serialization;

namespace Ralsara.Shared.Services.ThreeSPOS.Models;
public class ThreeSposItem
{
  [JsonPropertyName("name")]
  public string Name { get; set; }

  [JsonPropertyName("description")]
  public string Description { get; set; }

  [JsonPropertyName("plu")]
  public string Plu { get; set; }

  [JsonPropertyName("modifiers")]
  public List<ThreeSposModifier> Modifiers { get; set; }

  [JsonPropertyName("price")]
  public int Price { get; set; }

  [JsonPropertyName("itemId")]
  public string ItemId { get; set; }

  [JsonPropertyName("images")]
  public List<ThreeSposImage> Images { get; set; }

  [JsonPropertyName("isAlcoholic")]
  public bool IsAlcoholic { get; set; }

  [JsonPropertyName("nutritionalInfo")]
  public ThreeSposNutritionalInfo NutritionalInfo { get; set; }

  [JsonPropertyName("servings")]
  public int Servings { get; set; }
}
