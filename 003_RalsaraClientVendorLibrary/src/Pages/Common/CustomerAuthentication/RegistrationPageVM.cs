/*
 * Registers a new customer for the current vendor from the sign-up form, and also offers Facebook
 * sign-in. Register clears the previous outcome and re-renders. It then posts the form fields with
 * the vendor id, and on failure shows the server's message in ErrorMessage. On success, the
 * server's message goes into SuccessMessage and the form is replaced with an empty one.
 * StateHasChanged after each change lets the page re-render from these properties.
 */
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Ralsara.Client.Vendor.Library.Utils.FormClasses;
using Ralsara.Shared.Utils;
using Ralsara.Shared.VendorApp.Domains.Customer.Requests;

namespace Ralsara.Client.Vendor.Library.Pages.Common.CustomerAuthentication;

public class RegistrationPageVM : PageVMBase
{
    protected override void OnInitialized()
    {
        FormClass = new RegisterFormClass();
        base.OnInitialized();
    }

    internal RegisterFormClass FormClass { get; set; }

    internal string ErrorMessage { get; set; }

    internal string SuccessMessage { get; set; }

    public bool Success { get; set; }

    internal async void Register()
    {
        ErrorMessage = "";
        SuccessMessage = "";
        Success = false;
        StateHasChanged();
        Result<CustomerRegisterResponse> registerResult = await Was.PostAsync<CustomerRegisterResponse>(
            new CustomerRegisterRequest(
                VendorService.VendorInfo.VendorId,
                FormClass.FirstName,
                FormClass.LastName,
                FormClass.Email!,
                FormClass.PhoneCountryCode,
                FormClass.PhoneNumber!,
                FormClass.Password!)
            );
        if (!registerResult.IsSuccess())
        {
            ErrorMessage = registerResult.Message;
            StateHasChanged();
            return;
        }
        SuccessMessage = registerResult.Message;
        // Success is set only when the server returns no message. For example, a message such as
        // "Check your inbox" leaves Success false, and that text is shown instead, so a blank
        // message and a displayed message are the two distinct success outcomes.
        if (string.IsNullOrWhiteSpace(SuccessMessage))
        {
            Success = true;
        }
        FormClass = new RegisterFormClass();
        StateHasChanged();
    }

    internal void LoginWithFacebook()
    {
        try
        {
            string clientId = Config["FacebookClientId"]!;
            string redirectUri = $"{NavM.BaseUri}signin-facebook";
            string facebookLoginUri = $"https://www.facebook.com/v15.0/dialog/oauth?response_type=token&client_id={clientId}&redirect_uri={redirectUri}";

            NavM.NavigateTo(facebookLoginUri, true);
        }
        catch (Exception){
            this.ShowError("Facebook login failed.", true, true);
        }
    }
}
