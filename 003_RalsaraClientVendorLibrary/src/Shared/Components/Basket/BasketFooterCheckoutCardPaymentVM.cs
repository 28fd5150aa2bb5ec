/*
 * Exposes the card-payment order from the cascaded Basket's OrderService; the null-forgiving
 * operator assumes that order is already set.
 */
using Ralsara.Shared.Domains.Order.Dtos;
using Microsoft.AspNetCore.Components;

namespace Ralsara.Client.Vendor.Library.Shared.Components.Basket;

public class BasketFooterCheckoutCardPaymentVM : ComponentBase
{
	#region Parameters
	[CascadingParameter] public Basket Basket { get; set; } = null!;
	#endregion
	
	public OrderDto Order => this.Basket.OrderService.OrderCardPayment!;
}
