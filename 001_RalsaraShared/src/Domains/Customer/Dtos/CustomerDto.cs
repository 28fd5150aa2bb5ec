/*
 * Holds customer identity and contact details, along with a list of addresses.
 */
namespace Ralsara.Shared.Domains.Customer.Dtos;
public class CustomerDto
{
    public CustomerDto()
    {
        // Starts as an empty list, so callers can add to it at once.
        Addresses = new List<CustomerAddressDto>();
    }
    public Guid Id { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string Email { get; set; }
    public int? PhoneCountryCode { get; set; }
    public string PhoneNumber { get; set; }
    public List<CustomerAddressDto> Addresses { get; set; }
    /// <summary>
    /// C# treats null as empty when concatenating, so a null FirstName with LastName "X" gives "
    /// X".
    /// </summary>
    public string FullName { get => FirstName + " " + LastName; }
}
