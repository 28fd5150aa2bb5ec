/*
 * Maps a JSON object keyed by lowercase weekday names to a list of available-time entries for each
 * day. A day absent from the JSON leaves its list null rather than empty, so check before
 * iterating.
 */
using System.Text.Json.Serialization;

namespace Ralsara.Shared.Services.ThreeSPOS.Models;

public class ThreeSposAvailability
{
  [JsonPropertyName("monday")]
  public List<ThreeSposAvailableTime> Monday { get; set; }

  [JsonPropertyName("tuesday")]
  public List<ThreeSposAvailableTime> Tuesday { get; set; }

  [JsonPropertyName("wednesday")]
  public List<ThreeSposAvailableTime> Wednesday { get; set; }

  [JsonPropertyName("thursday")]
  public List<ThreeSposAvailableTime> Thursday { get; set; }

  [JsonPropertyName("friday")]
  public List<ThreeSposAvailableTime> Friday { get; set; }

  [JsonPropertyName("saturday")]
  public List<ThreeSposAvailableTime> Saturday { get; set; }

  [JsonPropertyName("sunday")]
  public List<ThreeSposAvailableTime> Sunday { get; set; }
}
