using System.ComponentModel.DataAnnotations;
using Ralsara.Shared.Helpers;

namespace Ralsara.Client.Vendor.Library.Utils.FormClasses;

public class LoginFormClass
{
    [Required, EmailAddress]
    public string Email { get; set; } = "";

    [Required]
    public string Password { get; set; } = "";
}

public class RegisterFormClass
{
    [Required]
    public string FirstName { get; set; } = "";

    [Required]
    public string LastName { get; set; } = "";

    [Required, EmailAddress]
    public string? Email { get; set; } = "";

    [Range(1, int.MaxValue, ErrorMessage = "Country code is required.")]
    public int PhoneCountryCode { get; set; } = 44;

    [Required, Phone]
    public string? PhoneNumber { get; set; } = "";

    [Required, RegularExpression(RegexDefinitions.PasswordV1, ErrorMessage = "The password must be at least 8 characters long with upper and lower case letters, a digit and a symbol.")]
    public string? Password { get; set; } = "";

    [Required, Compare(nameof(Password), ErrorMessage = "The passwords do not match.")]
    public string? ConfirmPassword { get; set; } = "";
}

public class GuestFormClass
{
    [Required]
    public string FirstName { get; set; } = "";

    [Required]
    public string LastName { get; set; } = "";

    [Required, EmailAddress]
    public string Email { get; set; } = "";

    [Range(1, int.MaxValue, ErrorMessage = "Country code is required.")]
    public int PhoneCountryCode { get; set; }

    [Required, Phone]
    public string PhoneNumber { get; set; } = "";
}

public class PhoneFormClass
{
    [Range(1, int.MaxValue, ErrorMessage = "Country code is required.")]
    public int PhoneCountryCode { get; set; }

    [Required, Phone]
    public string PhoneNumber { get; set; } = "";
}

public class CustomerAddressFormClass
{
    [Required]
    public string Address1 { get; set; } = "";

    public string Address2 { get; set; } = "";

    [Required]
    public string City { get; set; } = "";

    [Required, RegularExpression(RegexDefinitions.PostcodeUK, ErrorMessage = "Please enter a valid UK postcode in capitals, e.g. AB1 2CD.")]
    public string Postcode { get; set; } = "";
}

public class ContactMessageFormClass
{
    [Required]
    public string Name { get; set; } = "";

    [Required, EmailAddress]
    public string Email { get; set; } = "";

    public string Telephone { get; set; } = "";

    [Required]
    public string Message { get; set; } = "";
}

public class ForgotPasswordFormClass
{
    [Required, EmailAddress]
    public string Email { get; set; } = "";
}

public class PasswordResetFormClass
{
    [Required, RegularExpression(RegexDefinitions.PasswordV1, ErrorMessage = "The password must be at least 8 characters long with upper and lower case letters, a digit and a symbol.")]
    public string Password { get; set; } = "";

    [Required, Compare(nameof(Password), ErrorMessage = "The passwords do not match.")]
    public string ConfirmPassword { get; set; } = "";
}

public class OutletSearchFormClass
{
    public string OutletSearchText { get; set; } = "";
}
