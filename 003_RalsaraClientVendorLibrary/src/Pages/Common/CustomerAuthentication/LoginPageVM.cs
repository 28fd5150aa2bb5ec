/*
 * Drives the email-and-password sign-in page and its links to Facebook sign-in and to
 * registration. Each time parameters are set, it asks CASP for a logged-in user and sends anyone
 * already signed in to the index page. Login posts the form's email and password with the vendor
 * id, then passes the returned JWT and refresh token to CASP. If that succeeds, it shows a success
 * notice and navigates to the index page. A failure at either step keeps the user on the page with
 * ErrorMessage set. LoginWithFacebook leaves the app for Facebook's OAuth dialog, which returns to
 * the signin-facebook path.
 */
using Ralsara.Client.Vendor.Library.Services.Navigation;
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Ralsara.Client.Vendor.Library.Utils.FormClasses;
using Ralsara.Shared.Infrastructure;
using Ralsara.Shared.Utils;
using Ralsara.Shared.VendorApp.Domains.Authentication.Requests;

namespace Ralsara.Client.Vendor.Library.Pages.Common.CustomerAuthentication;

public class LoginPageVM : PageVMBase
{
    protected override async Task OnParametersSetAsync()
    {
        Result<ClaimUser> claimUserResult = await CASP.GetLoggedInUser();
        if (claimUserResult.IsSuccess())
        {
            NavM.NavigateTo(NavS.Index, false, false);
        }
        await base.OnParametersSetAsync();
    }

    internal string ErrorMessage { get; set; }

    internal async void Login()
    {
        ErrorMessage = "";
        Result<AuthenticateCustomerResponse> loginResult = await Was.PostAsync<AuthenticateCustomerResponse>(new AuthenticateCustomerRequest(VendorService.VendorInfo.VendorId, User.Email, User.Password));
        if (!loginResult.IsSuccess())
        {
            ErrorMessage = loginResult.Message;
            StateHasChanged();
            return;
        }

        Result markResult = await CASP.MarkUserAsAuthenticated(loginResult.Data!.JwtToken,loginResult.Data.RefreshToken);
        if(!markResult.IsSuccess())
        {
            ErrorMessage = markResult.Message;
            StateHasChanged();
            return;
        }
        this.ShowSuccess("Succesfully signed in", true, true);
        NavM.NavigateTo(NavS.Index, false, false);
    }

    internal void LoginWithFacebook()
    {
        try
        {
            string clientId = Config["FacebookClientId"]!;
            string redirectUri = $"{NavM.BaseUri}signin-facebook";
            // response_type=token asks Facebook to return the access token in the URI fragment of
            // redirectUri rather than as a code. The second argument of NavigateTo forces a full
            // browser load, which is needed to reach an external site.
            string facebookLoginUri = $"https://www.facebook.com/v16.0/dialog/oauth?response_type=token&scope=public_profile,email&client_id={clientId}&redirect_uri={redirectUri}";

            NavM.NavigateTo(facebookLoginUri, true);
        }
        catch (Exception){
            this.ShowError("Facebook login failed.", true, true);
        }
    }

    internal void NavigateToRegister()
    {
        NavM.NavigateTo(NavS.Register, false, false);
    }

    internal LoginFormClass User { get; set; } = new LoginFormClass();
}
