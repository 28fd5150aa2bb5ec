/*
 * Lists the basket's products in summarized form and lets the user remove them. It registers
 * itself in the cascaded Basket's BasketItems slot, and the Basket calls GetSummarizedProducts to
 * rebuild the product-to-int map from its current order. Dispose clears the slot.
 */
using System.Collections.Generic;
using CommunityToolkit.Mvvm.Messaging;
using Ralsara.Client.Vendor.Library.Services.Order;
using Ralsara.Client.Vendor.Library.Utils.ComponentMessages.OrderServiceMessages;
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Ralsara.Shared.Domains.Order.Dtos;
using Ralsara.Shared.Helpers;
using Microsoft.AspNetCore.Components;

namespace Ralsara.Client.Vendor.Library.Shared.Components.Basket;

public class BasketItemsVM : ComponentVMBase, IDisposable
{
	#region Lifecycle
    [CascadingParameter] public Basket Basket { get; set; } = null!;
	
	
    /// <summary>
    /// SummarizedProducts starts empty so that renders before the Basket's first summary do not hit
    /// null, and then the component registers itself with the Basket.
    /// </summary>
    protected override void OnInitialized()
    {
        // Tell parent Basket that BasketItems is loaded
        this.SummarizedProducts = new Dictionary<SelectedProductDto, int>();
        this.Basket.BasketItems = this;
        
        // Base processing
        base.OnInitialized();
    }
	
    #endregion
    
    #region internal
    internal Dictionary<SelectedProductDto, int> SummarizedProducts { get; set; }
    #endregion
    
    #region Behaviour
    internal void GetSummarizedProducts()
    {
	    this.SummarizedProducts = OrderHelper.GetSummarizedProducts(this.Basket.Order);
	    StateHasChanged();
    }

    internal void RemoveItem(SelectedProductDto product)
    {
	    // Sanity check
	    if (this.Basket?.OrderService == null)
	    {
		    return;
	    }
	  
	    // Removal is silently ignored unless the Basket allows it; the Basket sets this flag for
	    // the Default, Order and Checkout kinds on its first render.
	    if (!this.Basket.CanRemoveProduct)
	    {
		    return;
	    }
	    
	    // Remove it	    
	    this.Basket.OrderService.SelectedProductRemove(product);

	    // After a removal, the Basket's OrderChanged parameter callback is raised if the parent
	    // supplied one.
	    this.Basket.OrderChanged?.Invoke();
    }
    #endregion
    #region IDisposable
    public void Dispose()
    {
        if (this.Basket != null)
        {
            this.Basket.BasketItems = null;
        }
    }
    #endregion
}
