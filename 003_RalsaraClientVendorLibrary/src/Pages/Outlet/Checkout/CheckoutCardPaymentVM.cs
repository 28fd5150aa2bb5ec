/*
 * Drives the card-payment checkout page through Stripe.js, reached via JS interop. On init it
 * reads the Stripe client key from configuration. After the first render it turns the current
 * order into a card payment and leaves for the index page if none results. Otherwise it loads the
 * basket and starts the Stripe UI with the key, the intent's client secret and the connected
 * account id. PayWithStripe then submits the payment, with the success-callback page as its return
 * URL, and either shows the returned error or navigates to that page.
 */
using System.Threading.Tasks;
using Ralsara.Client.Vendor.Library.Services.Navigation;
using Ralsara.Client.Vendor.Library.Shared.Components.Basket;
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Ralsara.Shared.Domains.Order.Dtos;
using Microsoft.AspNetCore.Components;

namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Checkout;

public class CheckoutCardPaymentVM : PageVMBase
{
	internal Basket Basket { get; set; }

	protected override async Task OnInitializedAsync()
	{
		InitializeStripeClientKey();
		await base.OnInitializedAsync();
	}

	protected override async Task OnAfterRenderAsync(bool firstRender)
	{
		if (firstRender)
		{
			// This must run before the null check below, which reads the card payment it leaves in
			// OrderService.
			await this.OrderService.CreateCardPaymentFromCurrentAndClearCurrent();

			if (this.OrderService.OrderCardPayment is null)
			{
				this.NavM.NavigateTo(NavS.Index);
				return;
			}

			// Basket can be unset here, and the null-conditional call then skips the load.
			this.Basket?.LoadForCheckoutCardPayment();

			string stripeUIElement = await this.JS.StripeInit(
				this.StripeClientKey,
				this.OrderService.OrderCardPayment.StripePaymentIntentClientSecret,
				this.OrderService.OrderCardPayment.StripeConnectedAccountId
			);

			// The page re-renders only when StripeInit returned a non-blank value.
			if (!string.IsNullOrWhiteSpace(stripeUIElement))
			{
				StateHasChanged();
			}
		}

		await base.OnAfterRenderAsync(firstRender);
	}

	internal string StripeClientKey { get; set; }
	private void InitializeStripeClientKey()
	{
		try
		{
			// Get this from https://dashboard.stripe.com/settings/connect direct charges
			this.StripeClientKey = this.Config["StripeRalsaraClientKey"];

			if (string.IsNullOrWhiteSpace(this.StripeClientKey))
			{
				ShowError("Stripe init failed..");
			}
		}
		catch (System.Exception)
		{
		}
	}

	internal string PaymentError { get; set; }
	internal async void PayWithStripe()
	{
		// IsLoading blocks double submits. On success it stays true because navigation follows.
		if (this.IsLoading)
		{
			return;
		}

		this.IsLoading = true;

		this.PaymentError = string.Empty;
		StateHasChanged();

		// TrimEnd drops BaseUri's trailing slash so the absolute return URL does not get a doubled
		// slash when the route starts with one.
		string returnUrl = this.NavM.BaseUri.TrimEnd('/') + NavS.CheckoutCardPaymentSuccessCallback;
		string stripePaymentError = await this.JS.StripePayAsync(returnUrl);

		// A non-blank result is the error text to show, and a blank one means the payment went
		// through.
		if (!string.IsNullOrWhiteSpace(stripePaymentError))
		{
			// Error
			this.PaymentError = stripePaymentError;
			this.IsLoading = false;
			StateHasChanged();
		}
		else
		{
			// Ok
			this.NavM.NavigateTo(NavS.CheckoutCardPaymentSuccessCallback);
		}
	}
}
