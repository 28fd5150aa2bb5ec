/*
 * Holds a vendor's site and theme settings, serialized by System.Text.Json under short property
 * names such as "sid" and "vid".
 */
using System.Text.Json.Serialization;

namespace Ralsara.Shared.Domains.Vendor.Dtos;

public class VendorInfoDto
{
    /// <summary>
    /// Renaming any JsonPropertyName changes the JSON key, so readers expecting the old key stop
    /// receiving that value.
    /// </summary>
    [JsonPropertyName("sid")] public string SystemId { get; set; } = null!;
    [JsonPropertyName("vid")] public Guid VendorId { get; set; }
    [JsonPropertyName("hst")] public string? Host { get; set; }
    [JsonPropertyName("nm")] public string VendorName { get; set; } = null!;
    [JsonPropertyName("md")] public string? SeoMetadata { get; set; }
    [JsonPropertyName("tid")] public int ThemeId { get; set; }
    [JsonPropertyName("tidtxt")] public string? ThemeTextId { get; set; }
    [JsonPropertyName("tnm")] public string ThemeName { get; set; } = null!;

    [JsonPropertyName("sim")] public bool ShowIndexMap { get; set; }
    
    /// <summary>
    /// Flags for the about us, franchise and gallery custom pages, each under its own short key.
    /// </summary>
    [JsonPropertyName("cpabus")] public bool CustomPageAboutUsIsEnabled { get; set; }
    [JsonPropertyName("cpfr")] public bool CustomPageFranchiseIsEnabled { get; set; }
    [JsonPropertyName("cpgal")] public bool CustomPageGalleryIsEnabled { get; set; }
}
