/*
 * Requests a password-reset link for the email in the form, scoped to the current vendor, and
 * reports the outcome through ErrorMessage or SuccessMessage for the page to show. Send clears
 * both messages first and wraps the request in ProgressStart and ProgressStop, so progress ends on
 * both outcomes.
 */
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Ralsara.Client.Vendor.Library.Utils.FormClasses;
using Ralsara.Shared.Utils;
using Ralsara.Shared.VendorApp.Domains.Authentication.Requests;
using System.ComponentModel.DataAnnotations;

namespace Ralsara.Client.Vendor.Library.Pages.Common.CustomerAuthentication;

public class ForgotPasswordPageVM : PageVMBase
{
    internal string ErrorMessage { get; set; }

    internal string SuccessMessage { get; set; }

    internal async void Send()
    {
        ErrorMessage = "";
        SuccessMessage = "";
        ProgressStart();
        Result<PasswordResetLinkCustomerCreateResponse> sendResult = await Was.PostAsync<PasswordResetLinkCustomerCreateResponse>(new PasswordResetLinkCustomerCreateRequest(VendorService.VendorInfo.VendorId, FormClass.Email));
        if (!sendResult.IsSuccess())
        {
            ErrorMessage = sendResult.Message;
            ProgressStop(true);
            return;
        }
        // The form is replaced only on success, which empties the email field; after a failure the
        // entered email stays so the user can correct it and send again.
        FormClass = new ForgotPasswordFormClass();
        SuccessMessage = "The password reset link is sent to the given email address. Please follow the instructions to reset your password.";
        ProgressStop(true);
    }

    internal ForgotPasswordFormClass FormClass { get; set; } = new ForgotPasswordFormClass();
}
