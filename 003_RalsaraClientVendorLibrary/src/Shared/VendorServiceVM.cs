/*
 * Holds the vendor context the app runs under: platform, app identification, vendor info and
 * stylesheet URL. One of two initializers fills it. GetVendorInfoMobileAsync fetches vendor info
 * through the web API service, derives CssUrl from the VendorStorageRoute setting and loads all
 * vendor images. InitializeForWebAppAsync takes the vendor info as given and loads only the app
 * images. VendorService derives from this class and inherits the PageVMBase services and toast
 * helpers.
 */
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Ralsara.Shared.Domains.Vendor.Dtos;
using Ralsara.Shared.Utils;
using Ralsara.Shared.Utils.Common;
using Ralsara.Shared.VendorApp.Domains.Vendor.Requests.VendorInfo;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using System.Threading.Tasks;

namespace Ralsara.Client.Vendor.Library.Shared;

public class VendorServiceVM : PageVMBase
{
    [Inject] protected IConfiguration Configuration { get; set; } = default!;
    [Parameter] public RenderFragment ChildContent { get; set; } = default!;

    public async Task<Result> GetVendorInfoMobileAsync(Platform platform, string appIdentification)
    {
        // These are stored before the request, so they hold the caller's values even when the call
        // fails.
        Platform = platform;
        AppIdentification = appIdentification;

        Result<VendorInfoGetResponse> result;
        // Only the web, Windows, Android, iOS and macOS ids are accepted. Each branch posts a
        // request carrying that platform's id and the app identification.
        if (platform.Id == Platform.Web.Id)
        {
            result = await Was.PostAsync<VendorInfoGetResponse>(new VendorInfoGetRequest(Platform.Web.Id, appIdentification));
        }
        else if (platform.Id == Platform.Windows.Id)
        {
            result = await Was.PostAsync<VendorInfoGetResponse>(new VendorInfoGetRequest(Platform.Windows.Id, appIdentification));
        }
        else if (platform.Id == Platform.Android.Id)
        {
            result = await Was.PostAsync<VendorInfoGetResponse>(new VendorInfoGetRequest(Platform.Android.Id, appIdentification));
        }
        else if (platform.Id == Platform.iOS.Id)
        {
            result = await Was.PostAsync<VendorInfoGetResponse>(new VendorInfoGetRequest(Platform.iOS.Id, appIdentification));
        }
        else if (platform.Id == Platform.macOS.Id)
        {
            result = await Was.PostAsync<VendorInfoGetResponse>(new VendorInfoGetRequest(Platform.macOS.Id, appIdentification));
        }
        else
        {
            // ShowError posts an error toast and stops progress; a failed Result naming the
            // platform is then returned.
            ShowError("Unsupported Platform: " + platform.Name);
            return Result.Fail("Unsupported Platform: " + platform.Name);
        }

        if (!result.IsSuccess())
        {
            ShowError("Vendor Initialization failed.");
            // The request's own failed result is passed back, so the caller keeps its message.
            return result;
        }

        // Reached only on success; the null-forgiving operators rely on a successful response
        // carrying Data and VendorInfo.
        VendorInfo = result.Data!.VendorInfo!;

        string storageRoute = Configuration["VendorStorageRoute"]!;
        // The route is prefixed as is. For example, route R and SystemId 42 give
        // Rvendor/42/css/app.min.css, so R must end with its own separator.
        CssUrl = $"{storageRoute}vendor/{VendorInfo.SystemId}/css/app.min.css";


        await VendorImageService.GetAllImages(VendorInfo.SystemId);

        return Result.Ok();
    }

    public async Task InitializeForWebAppAsync(string appIdentification, VendorInfoDto vendorInfo, string cssUrl)
    {
        AppIdentification = appIdentification;
        VendorInfo = vendorInfo;
        CssUrl = cssUrl;

        string storageRoute = Configuration["VendorStorageRoute"]!;
        // A blank cssUrl falls back to the same storage path that GetVendorInfoMobileAsync builds.
        // Any other value is kept unchanged.
        CssUrl = string.IsNullOrWhiteSpace(cssUrl) ? $"{storageRoute}vendor/{VendorInfo.SystemId}/css/app.min.css" : cssUrl;

        // This path calls GetAppImagesAsync, not GetAllImages as the other initializer does.
        await VendorImageService.GetAppImagesAsync(VendorInfo.SystemId);
    }

    #region Properties

    public Platform Platform { get; set; } = default!;
    public string AppIdentification { get; set; } = default!;
    public VendorInfoDto VendorInfo { get; set; } = default!;
    public string CssUrl { get; set; } = default!;
    #endregion
}
