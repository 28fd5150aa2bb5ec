/*
 * Default basket footer that shows the item count and product total of the cascaded Basket's order
 * and leads to checkout. On initialization it stores itself in Basket.FooterDefault, so the Basket
 * can call Update after its first render and on each order change, and Dispose clears that slot.
 * Navigation to checkout happens only when OrderHelper.VerifyAmounts succeeds.
 */
using Ralsara.Client.Vendor.Library.Services.Navigation;
using Ralsara.Shared.Helpers;
using Ralsara.Shared.Utils;
using Microsoft.AspNetCore.Components;

namespace Ralsara.Client.Vendor.Library.Shared.Components.Basket;

public class BasketFooterDefaultVM : ComponentBase, IDisposable
{
    #region Injected
    [Inject] protected NavigationManager NavM { get; set; } = null!;
    #endregion
    
    #region Parameters
    [CascadingParameter] protected Basket Basket { get; set; } = null!;
    #endregion

    #region Lifecycle
    protected override void OnInitialized()
    {
	    this.Basket.FooterDefault = this;
	    
	    // Base processing
        base.OnInitialized();
    }
    
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // First render processing
        if (firstRender)
        {
            // The values are filled in after the first render, so that render shows zero items and
            // a zero total.
            this.Update();
        }
		
        // Base processing
        await base.OnAfterRenderAsync(firstRender);
    }
    #endregion
    #region internal
    internal int BasketItemCount { get; set; }
    internal decimal ProductTotal { get; set; }
    #endregion
    
    #region Update
    internal void Update()
    {
	    if (this.Basket?.Order == null)
	    {
		    this.ProductTotal = decimal.Zero;
		    this.BasketItemCount = 0;
	    }
	    else
	    {
		    this.ProductTotal = this.Basket.Order.ProductTotal;
		    this.BasketItemCount = this.Basket.Order.SelectedProducts.Count;
	    }

	    StateHasChanged();
    }
    
    #endregion
    internal bool IsDisabled
    {
	    get
	    {
		    // No order, or an order without an OrderType, leaves the footer enabled; only a typed
		    // order with zero entries disables it.
		    if (this.Basket.Order?.OrderType == null)
		    {
			    return false;
		    }
		    
		    if (this.BasketItemCount == 0)
		    {
			    return true;
		    }

		    return false;
	    }
    }

    internal void NavigateToCheckout()
    {
	    var r = OrderHelper.VerifyAmounts(this.Basket.Order);
	    if (!r.IsSuccess())
	    {
		    // Amounts are not correct - don't navigate to checkout
		    return;
	    }	    
	    // This neither forces a full reload nor replaces the current history entry.
	    this.NavM.NavigateTo(NavS.Checkout, false, false);
    }
    
    public void Dispose()
    {
        if (this.Basket != null)
        {
            this.Basket.FooterDefault = null;
        }
    }
}
