/*
 * Only receives the cascaded Basket for its markup to use.
 */
using Microsoft.AspNetCore.Components;

namespace Ralsara.Client.Vendor.Library.Shared.Components.Basket;

public class BasketFooterCheckoutVM : ComponentBase
{
	#region Parameters
	[CascadingParameter] protected Basket Basket { get; set; } = null!;
	#endregion
}
