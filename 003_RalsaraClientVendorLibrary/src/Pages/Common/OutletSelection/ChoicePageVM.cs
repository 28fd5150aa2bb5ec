/*
 * Loads the vendor's outlets on initialization and sorts them by name into Outlets for the
 * ChoicePage view. It navigates to an outlet's order page when one is selected, and does so
 * automatically when there is only one. Helpers judge per outlet whether ordering is possible
 * right now and format today's hours.
 */
using System.Collections.ObjectModel;
using Ralsara.Client.Vendor.Library.Services.Navigation;
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Ralsara.Shared.Domains.Outlet.Dtos;
using Ralsara.Shared.Utils;
using Ralsara.Shared.VendorApp.Domains.Outlet.Requests;
using Ralsara.Shared.Utils.Extensions;


namespace Ralsara.Client.Vendor.Library.Pages.Common.OutletSelection;

public class ChoicePageVM : PageVMBase
{
	#region View Model Data

	// Main
	internal ObservableCollection<OutletDto> Outlets { get; set; }

	#endregion

	#region Load Methods

	protected override async Task OnInitializedAsync()
	{
		await GetOutletsAsync();

		await base.OnInitializedAsync();
	}

	private async Task GetOutletsAsync()
	{
		if (VendorService.VendorInfo == null)
		{
			ShowError("Vendor couldn't be loaded!?", true);
			return;
		}
		
		ProgressStart();

		var result =
			await Was.PostAsync<OutletGetAllForVendorResponse>(
				new OutletGetAllForVendorRequest(VendorService.VendorInfo.VendorId, false));

		if (!result.IsSuccess())
		{
			ShowError("Failed to load the Outlets!");
			return;
		}

		// Outlets is assigned only on success, so on failure it stays null. A single outlet
		// triggers SelectOutlet straight away, skipping the choice.
		Outlets = result.Data.Outlets.OrderBy(q => q.Name).ToObservableCollection();

		
		// If there is only one outlet, automatically go the to order page!
		if (Outlets.Count == 1) SelectOutlet(Outlets.FirstOrDefault());

		ProgressStop();
	}

	#endregion

	#region Event

	internal void SelectOutlet(OutletDto outlet)
	{
		if (outlet == null) return;

		NavM.NavigateTo(NavS.Order(outlet.FriendlyId));
	}


	#endregion

	#region Methods

	

	/// <summary>
	/// Uses the first open-time entry for today's local weekday. No entry gives "Closed Today", and
	/// disabled ordering gives an empty string. Otherwise times are zero-padded HH:MM, with a 00:00
	/// closing shown as Midnight; for example, 09:30 to 00:00 gives "Open from 09:30 to Midnight".
	/// </summary>
	internal string GetClosingTime(OutletDto outlet)
	{
		var todayClosing = outlet.OpenTimes.FirstOrDefault(q => q.Day == DateTimeOffset.Now.DayOfWeek);

		if (todayClosing == null) return "Closed Today";

		if (!outlet.OrderingEnabled) return "";

		var closingHours = todayClosing.ClosingTime.Hours.ToString("00") + ":" +
		                   todayClosing.ClosingTime.Minutes.ToString("00");

		var openingHours = todayClosing.OpeningTime.Hours.ToString("00") + ":" +
		                   todayClosing.OpeningTime.Minutes.ToString("00");

		if (closingHours is "00:00" or "12:00AM" or "12:00 AM")
			return $"Open from {openingHours} to Midnight";

		return $"Open from {openingHours} to {closingHours}";
	}

	/// <summary>
	/// Collection is available only when ordering and collection are both enabled and the outlet is
	/// open for collection at this moment.
	/// </summary>
	internal bool IsCollectionAvailableNow(OutletDto outlet)
	{
		return outlet.OrderingEnabled && outlet.CollectionEnabled && outlet.IsOpenForCollectionNow();
	}

	internal bool IsDeliveryAvailableNow(OutletDto outlet)
	{
		return outlet.OrderingEnabled && outlet.DeliveryEnabled && outlet.IsOpenForDeliveryNow();
	}



	#endregion
}
