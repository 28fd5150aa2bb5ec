/*
 * Loads the vendor's franchise custom page when the component initializes and exposes its HTML
 * through FullHtmlContent for FranchisePage to render. A failed request, a missing page or a
 * disabled page all send the visitor to the index page instead. Otherwise, StateHasChanged
 * re-renders the page with the loaded content.
 */
using Ralsara.Client.Vendor.Library.Services.Navigation;
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Ralsara.Shared.Definitions;
using Ralsara.Shared.Utils;
using Ralsara.Shared.VendorApp.Domains.Vendor.Requests.CustomPage;

namespace Ralsara.Client.Vendor.Library.Pages.Common.Franchise;

public class FranchisePageVM : PageVMBase
{
    protected override async Task OnInitializedAsync()
    {
        await GetAboutPageContent();
        await base.OnInitializedAsync();
    }

    private async Task GetAboutPageContent()
    {
        Result<CustomPageGetResponse> pageResult = await Was.PostAsync<CustomPageGetResponse>(new CustomPageGetRequest(VendorService.VendorInfo.VendorId, CustomPageTypeDefinitions.Franchise.Id));
        if (!pageResult.IsSuccess())
        {
            NavM.NavigateTo(NavS.Index, false, false);
            return;
        }
        if (pageResult.Data?.CustomPage == null || !pageResult.Data.CustomPage.IsEnabled)
        {
            NavM.NavigateTo(NavS.Index, false, false);
            return;
        }
        this.FullHtmlContent = pageResult.Data.CustomPage.FullHtmlContent;
        StateHasChanged();
    }
    internal string FullHtmlContent { get; set; }
}
