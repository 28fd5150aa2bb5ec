/*
 * Hosts a basket view whose Kind decides which order it shows. Default, Order and Checkout use
 * OrderService.Order, CheckoutCardPayment uses OrderService.OrderCardPayment, and any other kind
 * shows none. Child view models register themselves in BasketItems and FooterDefault, and the
 * Basket refreshes them after its first render and on each OrderChangedMessage.
 */
using CommunityToolkit.Mvvm.Messaging;
using Ralsara.Client.Vendor.Library.Services.Order;
using Ralsara.Client.Vendor.Library.Utils.ComponentMessages.OrderServiceMessages;
using Ralsara.Shared.Domains.Order.Dtos;
using Ralsara.Shared.Helpers;
using Ralsara.Shared.Infrastructure.Domains;
using Ralsara.Shared.Utils;
using Microsoft.AspNetCore.Components;

namespace Ralsara.Client.Vendor.Library.Shared.Components.Basket;

public class BasketVM : ComponentBase
{
	#region Injected
	[Inject] internal OrderService OrderService { get; set; } = null!;
	#endregion
	
	#region Lifecycle
	protected override void OnInitialized()
	{
		// Register messages
		WeakReferenceMessenger.Default.RegisterInCircuit<OrderChangedMessage>(this,
			(_, _) =>
			{
				// Either child may be absent or not yet registered, so each refresh is skipped
				// when its slot is null.
				BasketItems?.GetSummarizedProducts();
				this.FooterDefault?.Update();
			});

		// Base processing
		base.OnInitialized();
	}
	
	protected override async Task OnAfterRenderAsync(bool firstRender)
	{
		// First render processing
		if (firstRender)
		{
			// Set default if not set
			if (string.IsNullOrWhiteSpace(this.MaxHeight))
			{
				// This default is applied only after the first render, so that render uses the
				// unset value.
				this.MaxHeight = "50vh";
			}
            
			// Process by kind
			switch (this.Kind)
			{
				case BasketKind.Default:
				case BasketKind.Order:
				case BasketKind.Checkout:
					// CheckoutCardPayment and any other kind leave removal disabled, because the
					// property defaults to false.
					this.CanRemoveProduct = true;
					break;
			}

			// By the first after-render, the child components rendered inside the Basket have
			// initialized and registered, so they can be refreshed here.
			this.BasketItems?.GetSummarizedProducts();
			this.FooterDefault?.Update();
			StateHasChanged();
		}
		
		// Base processing
		await base.OnAfterRenderAsync(firstRender);
	}
        
	#endregion
	
	#region public

	public void LoadForCheckoutCardPayment()
	{
		// Only a CheckoutCardPayment basket reloads here, and it refreshes the item summary but
		// not FooterDefault.
		if (this.Kind != BasketKind.CheckoutCardPayment)
		{
			return;
		}

		this.BasketItems?.GetSummarizedProducts();

		StateHasChanged();
	}
	
	#endregion

	#region Parameters

	[Parameter] public string? Css { get; set; }
	[Parameter] public string? Style { get; set; }
	[Parameter] public string? MaxHeight { get; set; }
	[Parameter] public BasketKind Kind { get; set; }
	[Parameter] public string? OutletFriendlyId { get; set; }
	
	[Parameter] public Action? OrderChanged { get; set; }
	#endregion
	
	#region Behaviour
	internal bool CanRemoveProduct { get; set; }
	
	/// <summary>
    /// Attribute OrderDto Order, get processing only
    /// </summary>
    internal OrderDto? Order
    {
	    get
	    {
		    switch (this.Kind)
		    {
			    case BasketKind.Default:
			    case BasketKind.Order:
			    case BasketKind.Checkout:
				    return this.OrderService.Order;
		    }

		    if (this.Kind == BasketKind.CheckoutCardPayment)
		    {
			    return this.OrderService.OrderCardPayment;
		    }
		    
		    // For kinds not handled above there is no order, and FooterDefault then shows zero
		    // items and a zero total.
		    return null;
	    }
    }
	
	/// <summary>
	/// Reference to assigned component BasketItems
	/// </summary>
	internal BasketItemsVM? BasketItems { get; set; }
	
	/// <summary>
	/// Reference to assigned component Footer
	/// </summary>
	internal BasketFooterDefaultVM? FooterDefault { get; set; }
	#endregion
	
	#region IDisposable
	public void Dispose()
	{
		WeakReferenceMessenger.Default.UnregisterAll(this);
	}
	#endregion
}
