/*
 * On its first render only, this page helper marks the user as logged out through the
 * authentication state provider. It then navigates to the root, adding a reasonmessage query
 * string saying the session ended.
 */
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Microsoft.AspNetCore.WebUtilities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralsara.Client.Vendor.Library.Shared.NavigationHelpers;

public class LogoutAndNavigateToLoginVM : PageVMBase
{
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            await CASP.MarkUserAsLoggedOut();

            var uriWithQueryParam = QueryHelpers.AddQueryString("/", new Dictionary<string, string> { ["reasonmessage"] = "User session ended, please login again!" });
            NavM.NavigateTo(uriWithQueryParam);
        }
        await base.OnAfterRenderAsync(firstRender);
    }
}
