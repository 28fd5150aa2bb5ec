namespace Ralsara.Shared.Domains.Outlet.Dtos;

public class OutletAddressDto
{
    public string? Address1 { get; set; }
    public string? Address2 { get; set; }
    public string? City { get; set; }
    public string? Postcode { get; set; }
    /// <summary>
    /// Latitude and Longitude are not nullable; when unset they read as 0.
    /// </summary>
    public double Latitude { get; set; }
    public double Longitude { get; set; }
}
