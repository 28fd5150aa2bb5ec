/*
 * Lets a user find an outlet by UK postcode or by name and open its ordering page. On
 * initialisation it builds the search form, clears results and loads the vendor's outlets, sorted
 * by name, into Outlets. On submit the text is tested against the postcode pattern. A match turns
 * the postcode into coordinates through the API and ranks outlets that have an address by
 * distance; otherwise outlets are filtered by name. Results land in FilteredOutlets, and
 * OutletSearchStatus moves from none to searching to searched for the view to follow.
 */
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using Ralsara.Client.Vendor.Library.Services.Navigation;
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Ralsara.Client.Vendor.Library.Utils.FormClasses;
using Ralsara.Shared.ApiUtils;
using Ralsara.Shared.Domains.Outlet.Dtos;
using Ralsara.Shared.Domains.Services.Requests;
using Ralsara.Shared.Helpers;
using Ralsara.Shared.Services;
using Ralsara.Shared.Utils;
using Ralsara.Shared.Utils.Extensions;
using Ralsara.Shared.VendorApp.Domains.Outlet.Requests;
using Microsoft.AspNetCore.Components;

namespace Ralsara.Client.Vendor.Library.Shared.Components;

public class OutletSearchComponentVM : ComponentVMBase
{
    [Inject] protected WebApiService Was { get; set; }

    protected override async Task OnInitializedAsync()
    {
        OutletSearchFormClass = new OutletSearchFormClass();
        ResetOutletSearchResults();
        ShowAllOutletLocations = false;
        await GetOutletsAsync();
        await base.OnInitializedAsync();
    }

   
    #region DATA CONTROLS

    internal ObservableCollection<OutletDto> Outlets { get; set; }

    private async Task GetOutletsAsync()
    {
        // Without a vendor the outlets request cannot be built, so the load stops with an error
        // before any call.
        if (VendorService.VendorInfo == null)
        {
            ShowError("Vendor couldn't be loaded!?");
            return;
        }

        ProgressStart();

        var response = await Was.PostAsync<OutletGetAllForVendorResponse>(new OutletGetAllForVendorRequest(VendorService.VendorInfo.VendorId));

        if (!response.IsSuccess())
        {
            ShowError("Failed to load the Outlets!");
            return;
        }

        // Sorted by name here so the full list reads alphabetically; name search sorts its own
        // results again.
        Outlets = response.Data.Outlets
            .OrderBy(q => q.Name)
            .ToObservableCollection();

        ProgressStop(true);
    }

    #endregion

    #region FIELDS

    internal OutletSearchFormClass OutletSearchFormClass { get; set; }
    internal List<OutletDto> FilteredOutlets { get; set; }
    internal string OutletSearchStatus { get; set; }
    internal string OutletSearchType { get; set; }
    internal string OutletPostcodeSearchText { get; set; }
    internal bool ShowAllOutletResults { get; set; }
    internal double UserLatitude { get; set; }
    internal double UserLongitude { get; set; }

    #endregion

    #region EVENTS

    #region SEARCH

    internal async void OnValidSubmit()
    {
        OutletSearchStatus = "searching";

        // Upper-cased only for the pattern test; the search methods still use the text as typed.
        var search = OutletSearchFormClass.OutletSearchText.ToUpper();
        var regex = new Regex(RegexDefinitions.PostcodeUK);

        if (regex.IsMatch(search))
        {
            // The returned Result is not inspected, so after a failed lookup the status still
            // becomes searched with FilteredOutlets empty.
            await SearchOutletsByPostcode();
        }
        else
        {
            SearchOutletsByName();
        }

        OutletSearchStatus = "searched";
        StateHasChanged();
    }

    internal void OutletSearchTextChanged()
    {
        ResetOutletSearchResults();
    }

    internal void OutletResultsCloseOnClick()
    {
        ResetOutletSearchResults();
    }

    internal void ShowAllOutletResultsOnClick()
    {
        ShowAllOutletResults = true;
        StateHasChanged();
    }

    /// <summary>
    /// Returns the search to its starting state: empty results, status none and the short result
    /// view. It is also used on init, on close and on every text change.
    /// </summary>
    private void ResetOutletSearchResults()
    {
        FilteredOutlets = new List<OutletDto>();
        OutletSearchStatus = "none";
        ShowAllOutletResults = false;
        StateHasChanged();
    }

    internal void SelectOutlet(OutletDto outlet)
    {
        if (outlet == null)
            return;

        // NavS.Order builds the route from the outlet's FriendlyId, not its Id.
        NavM.NavigateTo(NavS.Order(outlet.FriendlyId));
    }

    private async Task<Result> SearchOutletsByPostcode()
    {
        // Cleared first so a failed lookup leaves no results from an earlier search.
        FilteredOutlets = new List<OutletDto>();

        OutletSearchType = "postcode";
        var userLocation = await GetCoordinatesFromPostcodeAsync(OutletSearchFormClass.OutletSearchText);

        if (!userLocation.IsSuccess()) // If the postcode is invalid
        {
            ShowError("Invalid Postcode");
            StateHasChanged();
            return Result.Fail();
        }

        UserLatitude = userLocation.Data.Latitude.Value;
        UserLongitude = userLocation.Data.Longitude.Value;

        // Calculate distance for each result and update the Distance property
        foreach (var outlet in Outlets)
        {
            // Outlets without an address have no coordinates and are left out of postcode results
            // entirely.
            if (outlet.Address != null)
            {
                var distance = DistanceCalculator.CalculateMiles(outlet.Address.Latitude, outlet.Address.Longitude,
                    UserLatitude, UserLongitude);

                // Distance is written onto the shared OutletDto held in Outlets, so it stays on
                // that object until the next postcode search. For example, an outlet 2.4 miles
                // away is listed before one 3.1 miles away.
                outlet.Distance = distance;
                FilteredOutlets.Add(outlet);
            }
        }

        FilteredOutlets = FilteredOutlets.OrderBy(outlet => outlet.Distance).ToList();

        return Result.Ok();
    }

    private void SearchOutletsByName()
    {
        OutletSearchType = "name";

        // Case-insensitive substring match: searching "bak" finds an outlet named "Baker Street".
        // Results are sorted by name.
        FilteredOutlets = Outlets
            .Where(o => o.Name.ToLower().Contains(OutletSearchFormClass.OutletSearchText.ToLower()))
            .OrderBy(o => o.Name)
            .ToList();
    }

    internal async Task<Result<(double? Latitude, double? Longitude)>> GetCoordinatesFromPostcodeAsync(string postcode)
    {
        // A blank postcode fails without calling the API.
        if (string.IsNullOrWhiteSpace(postcode))
            return Result<(double? Latitude, double? Longitude)>.Fail();

        var coordinatesGetFromPostcode = new CoordinatesGetFromPostcodeRequest(postcode);
        var getCoordinatesResult = await Was.PostAsync<CoordinatesGetFromPostcodeResponse>(coordinatesGetFromPostcode);

        if (!getCoordinatesResult.IsSuccess())
            return Result<(double? Latitude, double? Longitude)>.Fail();

        return Result<(double? Latitude, double? Longitude)>.OkData(
            (getCoordinatesResult.Data.Latitude, getCoordinatesResult.Data.Longitude));
    }

    #endregion

    #region OUTLET LOCATION MAP

    /// <summary>
    /// Starts false on init and is set true only by ShowAllOutletLocationsOnClick; nothing here
    /// sets it back.
    /// </summary>
    internal bool ShowAllOutletLocations { get; set; }

    internal void ShowAllOutletLocationsOnClick()
    {
        ShowAllOutletLocations = true;
        StateHasChanged();
    }

    #endregion

    #endregion
}
