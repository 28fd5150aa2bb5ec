/*
 * Loads the vendor's enabled index content once, after the page first renders, and keeps it sorted
 * for display. GetIndexContentAsync posts a request keyed on VendorService.VendorInfo.VendorId
 * through Was, reports a failed result through ShowError, and otherwise stores the list in
 * IndexContents between ProgressStart and ProgressStop.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Blazored.LocalStorage;
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Ralsara.Shared.Domains.Outlet.Dtos;
using Ralsara.Shared.Domains.Vendor.Dtos;
using Ralsara.Shared.Utils;
using Ralsara.Shared.VendorApp.Domains.Outlet;
using Ralsara.Shared.VendorApp.Domains.Vendor.Requests.IndexContent;

namespace Ralsara.Client.Vendor.Library.Pages.Index;

public class IndexPageVM: PageVMBase
{
    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Only the first render starts the fetch, so later re-renders do not repeat the request.
        if (firstRender)
        {
            await GetIndexContentAsync();
        }


        await base.OnAfterRenderAsync(firstRender);
    }

    internal List<IndexContentDto> IndexContents { get; set; }

    async Task GetIndexContentAsync()
    {
        ProgressStart();

        var getIndexContentResult = await Was.PostAsync<IndexContentGetAllEnabledForVendorResponse>(
            new IndexContentGetAllEnabledForVendorRequest(VendorService.VendorInfo.VendorId));

        if (!getIndexContentResult.IsSuccess())
        {
            ShowError("Failed to load the Index Content!");
            return;
        }

        // Sorted ascending by Order, so items with Order 3, 1, 2 end up as 1, 2, 3; until this
        // line runs, IndexContents keeps its default null.
        IndexContents = getIndexContentResult.Data.IndexContents.OrderBy(q => q.Order).ToList();

        ProgressStop(true);
    }
}
