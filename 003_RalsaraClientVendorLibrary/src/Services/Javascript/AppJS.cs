/*
 * Wraps browser JavaScript functions that are called by name through IJSRuntime; each method
 * forwards its arguments to one function. Every call swallows exceptions. The async void methods
 * are fire-and-forget, so callers cannot await them or see failures. The two Stripe methods return
 * the script's string, or "error.." when the call throws.
 */
using Microsoft.JSInterop;
using Ralsara.Shared.Domains.Outlet.Dtos;
using Ralsara.Client.Vendor.Library.Shared.Components;

namespace Ralsara.Client.Vendor.Library.Services.Javascript;

public class AppJS(IJSRuntime js)
{
    private readonly IJSRuntime _js = js;
    /// <summary>
    /// Returns a Task, so unlike most of the other methods it can be awaited.
    /// </summary>
    public async Task AddCss(string cssUrl)
    {
        try { await _js.InvokeVoidAsync("addCss", cssUrl); } catch (Exception) { }
    }

    public async void FlickityInit(string selector)
    {
        try { await _js.InvokeVoidAsync("flickityInit", selector); } catch (Exception) { }
    }

    public async void OutletMapInit()
    {
        try { await _js.InvokeVoidAsync("outletMapInit"); } catch (Exception) { }
    }


    public async void OutletMapFitBounds()
    {
        try { await _js.InvokeVoidAsync("outletMapFitBounds"); } catch (Exception) { }
    }

    /// <summary>
    /// Arguments are JSON-serialized by IJSRuntime; the object reference lets the script call
    /// methods on the given OutletMapComponentVM instance.
    /// </summary>
    public async void AddOutletToMap(OutletDto outlet, bool isOpen, DotNetObjectReference<OutletMapComponentVM> objRef)
    {
        try { await _js.InvokeVoidAsync("addOutletToMap",outlet,isOpen,objRef); } catch (Exception) { }
    }

    public async void CarouselInit(string id)
    {
        try { await _js.InvokeVoidAsync("carouselGetOrCreateInstance", id); } catch (Exception) { }
    }

    /// <summary>
    /// The .NET and script names differ: ModalOpen calls the "modalShow" function.
    /// </summary>
    public async void ModalOpen(string id)
    {
        try { await _js.InvokeVoidAsync("modalShow", id); } catch (Exception) { }
    }

    public async void ModalHide(string id)
    {
        try { await _js.InvokeVoidAsync("modalHide", id); } catch (Exception) { }
    }

    public async void ModalToggle(string id)
    {
        try { await _js.InvokeVoidAsync("modalToggle", id); } catch (Exception) { }
    }

    public async void CollapseShow(string id)
    {
        try { await _js.InvokeVoidAsync("collapseShow", id); } catch (Exception) { }
    }

    public async void CollapseHide(string id)
    {
        try { await _js.InvokeVoidAsync("collapseHide", id); } catch (Exception) { }
    }

    public async void ToastShow(string id)
    {
        try { await _js.InvokeVoidAsync("toastShow", id); } catch (Exception) { }
    }

    /// <summary>
    /// Callers can tell an exception apart only by comparing the result with the literal "error..",
    /// which could also be a value the script returns.
    /// </summary>
    public async Task<string> StripeInit(string stripeClientKey, string paymentIntentClientSecret, string connectedAccountId)
    {
        try { return await _js.InvokeAsync<string>("paymentstripeInit", stripeClientKey, paymentIntentClientSecret, connectedAccountId); } catch (Exception) { return "error.."; }
    }

    public async Task<string> StripePayAsync(string callbackUri)
    {
        try { return await _js.InvokeAsync<string>("paymentstripePayAsync", callbackUri); } catch (Exception) { return "error.."; }
    }
}
