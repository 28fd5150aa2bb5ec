/*
 * Maps a JSON object with a single capitalised "Url" key.
 */
using System.Text.Json.Serialization;

namespace Ralsara.Shared.Services.ThreeSPOS.Models;

public class ThreeSposImage
{
  [JsonPropertyName("Url")]
  public string Url { get; set; }
}
