/*
 * Drives a password reset view. After the first render it verifies the PasswordResetLinkId
 * parameter with the server and stores either the customer's email or an error. ResetPassword
 * later posts the new password from FormClass for the same link id. IsLoading, the messages and
 * PasswordResetSuccess are the state a view reads.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Ralsara.Client.Vendor.Library.Services.Navigation;
using Ralsara.Client.Vendor.Library.Utils.FormClasses;
using Ralsara.Shared.VendorApp.Domains.Authentication.Requests;
using Ralsara.Shared.Utils;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.WebUtilities;

namespace Ralsara.Client.Vendor.Library.Pages.Common.CustomerAuthentication
{
	public class ResetPasswordPageVM : PageVMBase
	{
		[Parameter]
		public Guid PasswordResetLinkId { get; set; }

		#region Link Verify On Load
		internal string CustomerEmail { get; set; }
		internal string LinkErrorMessage { get; set; }
		protected override async Task OnAfterRenderAsync(bool firstRender)
		{
			// The check runs only on the first render, so re-renders triggered by StateHasChanged
			// do not repeat the server call.
			if (firstRender)
			{
				if (PasswordResetLinkId == Guid.Empty)
				{
					LinkErrorMessage = "Invalid Password Reset Link Id!";
					base.IsLoading = false;
					// State changed in OnAfterRenderAsync does not re-render by itself, so
					// StateHasChanged is needed to show the error and end the loading state.
					StateHasChanged();

					return;
				}

				var result = await Was.PostAsync<PasswordResetLinkCustomerVerifyResponse>(new PasswordResetLinkCustomerVerifyRequest(PasswordResetLinkId));

				if (!result.IsSuccess())
				{
					LinkErrorMessage = result.Message;
					base.IsLoading = false;
					StateHasChanged();

					return;
				}

				this.CustomerEmail = result.Data.Email;
				base.IsLoading = false;
				StateHasChanged();
			}

			await base.OnAfterRenderAsync(firstRender);
		}
		#endregion

		#region Reset Password
		internal PasswordResetFormClass FormClass { get; set; } = new();
		internal string ErrorMessage { get; set; }
		internal bool PasswordResetSuccess { get; set; } = false;

		internal async void ResetPassword()
		{
			// Clearing the previous error first keeps a stale message from showing beside the new
			// attempt's outcome.
			this.ErrorMessage = string.Empty;
			ProgressStart();
			var result = await Was.PostAsync<AuthCustomerResetPasswordResponse>(new AuthCustomerResetPasswordRequest(PasswordResetLinkId, this.FormClass.Password));
			
			if (!result.IsSuccess())
			{
				this.ErrorMessage = result.Message;
				ProgressStop(true);
				return;
			}

			// The success flag and ProgressStop come before the delay, so the view can show the
			// outcome during the five seconds before navigation.
			PasswordResetSuccess = true;
			ProgressStop(true);
			// Wait and redirect to the start page
			await Task.Delay(5000);
			NavM.NavigateTo(NavS.Index, forceLoad: false, replace: false);

		}
		#endregion
	}
}
