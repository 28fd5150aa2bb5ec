using Microsoft.JSInterop;
using Ralsara.Client.Vendor.Library.Services.Navigation;
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Ralsara.Shared.VendorApp.Domains.Outlet.Requests;

namespace Ralsara.Client.Vendor.Library.Shared.Components;

/// <summary>Puts every outlet of the vendor on the map in #outlet-map; picking one opens its order page.</summary>
public class OutletMapComponentVM : PageVMBase
{
    private DotNetObjectReference<OutletMapComponentVM>? objRef;

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Runs only after the first render, when #outlet-map exists in the DOM.
        if (firstRender)
        {
            var result = await Was.PostAsync<OutletGetAllForVendorResponse>(new OutletGetAllForVendorRequest(VendorService.VendorInfo.VendorId));
            if (!result.IsSuccess())
            {
                ShowError("Failed to load the Outlets!");
                return;
            }

            // The map is initialised before any marker is added and fitted only after all of them.
            JS.OutletMapInit();
            // Handed to JavaScript with every marker so a click can call OutletSelected back.
            objRef = DotNetObjectReference.Create(this);
            foreach (var outlet in result.Data.Outlets)
            {
                JS.AddOutletToMap(outlet, outlet.IsOpenNow(), objRef);
            }
            JS.OutletMapFitBounds();
        }
        await base.OnAfterRenderAsync(firstRender);
    }

    /// <summary>
    /// Called from JavaScript by method name; renaming it breaks marker clicks.
    /// </summary>
    [JSInvokable]
    public void OutletSelected(string outletFriendlyId)
    {
        NavM.NavigateTo(NavS.Order(outletFriendlyId));
    }

    /// <summary>
    /// Null when loading failed before the reference was created.
    /// </summary>
    public override void Dispose() => objRef?.Dispose();
}
