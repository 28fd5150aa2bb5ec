/*
 * Shows the number of entries in the current order on a button that opens the basket dialog. The
 * count is read from the injected OrderService once after the first render and again on each
 * OrderChangedMessage. Each read calls StateHasChanged so the markup re-renders.
 */
using CommunityToolkit.Mvvm.Messaging;
using Ralsara.Client.Vendor.Library.Services.Order;
using Ralsara.Client.Vendor.Library.Utils.ComponentMessages.OrderServiceMessages;
using Ralsara.Client.Vendor.Library.Utils.Dev;
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

namespace Ralsara.Client.Vendor.Library.Shared.Components.Basket;

public class BasketDialogTriggerButtonVM : ComponentVMBase, IDisposable
{
	#region Injected
	[Inject] protected OrderService OrderService { get; set; } = null!;
	#endregion

	#region Lifecycle
	protected override void OnInitialized()
	{
		// Register messages
		WeakReferenceMessenger.Default.RegisterInCircuit<OrderChangedMessage>(this, (_, _) => { HandleOrderChangedMessage(); });

		// Base processing
		base.OnInitialized();
	}
	
	protected override async Task OnAfterRenderAsync(bool firstRender)
	{
		// First render processing
		if (firstRender)
		{
			// This runs on the first after-render, so the initial render shows the default count
			// of zero until this re-render.
			this.Update();
		}
		
		// Base processing
		await base.OnAfterRenderAsync(firstRender);
	}
	#endregion
	
	#region internal
	[Parameter] public string Icon { get; set; } = "cart4";
	[Parameter] public string? LinkCss { get; set; }
	internal int BasketItemCount { get; set; }
	
	#endregion
	
	#region Behaviour
	
	private void Update()
	{
		// With no order yet, the count falls back to zero instead of dereferencing a null order.
		if (this.OrderService.Order == null)
		{
			this.BasketItemCount = 0;
		}
		else
		{
			this.BasketItemCount = this.OrderService.Order.SelectedProducts.Count;
		}

		StateHasChanged();
	}
	#endregion
	
	#region Command handler
	private void HandleOrderChangedMessage()
	{
		this.Update();
	}
	#endregion

	#region IDisposable

	public void Dispose()
	{
		// This removes every messenger registration for this instance, so later order changes no
		// longer reach a disposed component.
		WeakReferenceMessenger.Default.UnregisterAll(this);
	}
	#endregion
}
