/*
 * Maps a JSON object carrying energy values as integer kcal and kJ.
 */
using System.Text.Json.Serialization;

namespace Ralsara.Shared.Services.ThreeSPOS.Models;
public class ThreeSposNutritionalInfo
{
  [JsonPropertyName("kcal")]
  public int Kcal { get; set; }

  [JsonPropertyName("kj")]
  public int Kj { get; set; }
}
