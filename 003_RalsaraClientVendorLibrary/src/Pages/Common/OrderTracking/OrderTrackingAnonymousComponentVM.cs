/*
 * Loads one active order by the OrderId parameter after the first render, using the cascaded
 * vendor's id, and stores it in Order for the view. A failed request shows the message and leaves
 * Order unset.
 */
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Ralsara.Shared.VendorApp.Domains.Order.Requests;
using Ralsara.Shared.Domains.Order.Dtos;
using Ralsara.Shared.Utils;
using Microsoft.AspNetCore.Components;


namespace Ralsara.Client.Vendor.Library.Pages.Common.OrderTracking;

public class OrderTrackingAnonymousComponentVM : PageVMBase
{
	[Parameter] public Guid? OrderId { get; set; }


	protected override async Task OnAfterRenderAsync(bool firstRender)
	{
		if (firstRender)
		{
			// With no OrderId nothing is requested and the progress indicator is never started.
			if (OrderId == null) return;

			ProgressStart();

			var result = await Was.PostAsync<OrderGetOneActiveResponse>(
				new OrderGetOneActiveRequest(VendorService.VendorInfo!.VendorId, OrderId.Value));
			if (!result.IsSuccess())
			{
				ShowError(result.Message);
				ProgressStop();
				return;
			}

			Order = result.Data!.Order;

			StateHasChanged();

			ProgressStop();
		}

		await base.OnAfterRenderAsync(firstRender);
	}


	internal OrderDto Order { get; set; }


	internal void CompleteOrder()
	{
	}
}
