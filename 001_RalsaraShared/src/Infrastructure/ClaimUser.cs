/*
 * Holds a read-only set of user identity values set by one of two constructors. The first fills
 * the phone details and leaves both role lists null. The second fills the role lists and leaves
 * the phone number null and the country code zero, so readers must know which constructor built an
 * instance.
 */
namespace Ralsara.Shared.Infrastructure;

public class ClaimUser
{
  public ClaimUser(
    Guid id,
    string email,
    string firstName,
    string lastName,
    int phoneCountryCode,
    string phoneNumber)
  {
    Id = id;
    Email = email;
    FirstName = firstName;
    LastName = lastName;
    PhoneCountryCode = phoneCountryCode;
    PhoneNumber = phoneNumber;
  }
  public ClaimUser(
    Guid id,
    string email,
    string firstName,
    string lastName,
    List<KeyValuePair<Guid, int>> vendorRoles,
    List<KeyValuePair<Guid, int>> outletRoles)
  {
    Id = id;
    Email = email;
    FirstName = firstName;
    LastName = lastName;
    VendorRoles = vendorRoles;
    OutletRoles = outletRoles;
  }

  public Guid Id { get; }
  public string Email { get; }
  public string FirstName { get; }
  public string LastName { get; }
  public int PhoneCountryCode { get; }
  public string PhoneNumber { get; }

  public List<KeyValuePair<Guid, int>> VendorRoles { get; }
  public List<KeyValuePair<Guid, int>> OutletRoles { get; }
}
