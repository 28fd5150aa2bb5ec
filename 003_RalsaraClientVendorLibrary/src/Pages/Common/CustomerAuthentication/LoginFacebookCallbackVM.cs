/*
 * Finishes a Facebook sign-in on the page Facebook redirects back to. It reads the access token
 * from the URI fragment and exchanges it with the server, together with the vendor id, for a JWT
 * and a refresh token. CASP then receives those tokens to mark the user authenticated. Any failure
 * sets ErrorMessage and calls StateHasChanged so the page shows it, and success navigates to the
 * index page.
 */
using Ralsara.Client.Vendor.Library.Services.Navigation;
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Ralsara.Shared.Utils;
using Ralsara.Shared.VendorApp.Domains.Authentication.Requests;
using Microsoft.Extensions.Primitives;
using Microsoft.AspNetCore.WebUtilities;

namespace Ralsara.Client.Vendor.Library.Pages.Common.CustomerAuthentication;

public class LoginFacebookCallbackVM : PageVMBase
{
    // This is not handled by globalerrorhandlerservice
    // Because we have to render some html before we are able to navigate
    internal string ErrorMessage { get; set; }

    protected override async Task OnInitializedAsync()
    {
        // getting the value of '#' from uri
        // example: somepage/login-callback#access_token=123123123
        string[] uriParts = NavM.Uri.Split('#');
        // Split('#') gives a single part when the URI has no fragment, so the length check guards
        // index 1. ParseQuery reads the fragment as key=value pairs; for example
        // "access_token=123" yields 123. A missing token falls through to the else branch.
        if (uriParts.Length > 1 && QueryHelpers.ParseQuery(uriParts[1]).TryGetValue("access_token", out StringValues facebookToken))
        {
            Result<AuthenticateCustomerFacebookResponse> loginResult = await Was.PostAsync<AuthenticateCustomerFacebookResponse>(new AuthenticateCustomerFacebookRequest(VendorService.VendorInfo.VendorId, facebookToken, ""));
            if (!loginResult.IsSuccess())
            {
                ErrorMessage = loginResult.Message;
                StateHasChanged();
                return;
            }
            Result markResult = await CASP.MarkUserAsAuthenticated(loginResult.Data!.JwtToken,loginResult.Data.RefreshToken);
            if (!markResult.IsSuccess())
            {
                ErrorMessage = markResult.Message;
                StateHasChanged();
                return;
            }
            NavM.NavigateTo(NavS.Index, false, false);
        }
        else
        {
            ErrorMessage = "Facebook login failed. Try again, or register/login manually";
            StateHasChanged();
        }
    }
}
