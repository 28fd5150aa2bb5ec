/*
 * Holds a customer address with optional coordinates, plus delivery values that are kept out of
 * JSON. HasCoordinates reports whether both coordinates are present.
 */
using System.Text.Json.Serialization;
namespace Ralsara.Shared.Domains.Customer.Dtos;
public class CustomerAddressDto
{
    public Guid Id { get; set; }
    public string Address1 { get; set; }
    public string Address2 { get; set; }
    public string City { get; set; }
    public string Postcode { get; set; }
    public double? Latitude { get; set; }
    public double? Longitude { get; set; }

    /// <summary>
    /// System.Text.Json skips these delivery fields, so they never travel over the wire.
    /// </summary>
    [JsonIgnore]
    public bool? CanDeliver { get; set; }
    [JsonIgnore]
    public double Distance { get; set; }
    [JsonIgnore]
    public decimal DeliveryCharge { get; set; }
    [JsonIgnore]
    public string DeliveryChargeInfoMessage { get; set; }
    [JsonIgnore]
    public string DeliveryChargeErrorMessage { get; set; }
    [JsonIgnore]
    public decimal MinSpend { get; set; }

    /// <summary>
    /// Returns true only when both values are set; for example, Latitude 51.5 with Longitude null
    /// gives false.
    /// </summary>
    public bool HasCoordinates()
    {
        if (Latitude is null)
        {
            return false;
        }
        if (Longitude is null)
        {
            return false;
        }
        return true;
    }
}
