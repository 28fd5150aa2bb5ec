/*
 * Base for pages and for VendorService itself. On initialization each instance gets a unique pg-
 * id. It exposes injected configuration, navigation, authentication state, JS interop, local
 * storage, web API, vendor image and order services, plus the cascaded VendorService. GetLiuAsync
 * loads the logged-in user into Liu. The progress and toast helpers match ComponentVMBase, but
 * these also track IsLoading. Dispose is virtual and empty, so derived pages can add cleanup by
 * overriding it.
 */
using Blazored.LocalStorage;
using CommunityToolkit.Mvvm.Messaging;
using Ralsara.Client.Vendor.Library.Services;
using Ralsara.Client.Vendor.Library.Services.Javascript;
using Ralsara.Client.Vendor.Library.Services.Order;
using Ralsara.Client.Vendor.Library.Shared;
using Ralsara.Client.Vendor.Library.Utils.ComponentMessages;
using Ralsara.Shared.ApiUtils;
using Ralsara.Shared.ClientDefinitions;
using Ralsara.Shared.Infrastructure;
using Ralsara.Shared.Services;
using Ralsara.Shared.Utils;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using System;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace Ralsara.Client.Vendor.Library.Utils.Dev;
public class PageVMBase : ComponentBase , IDisposable
{
    #region Vendor and Platform
    [CascadingParameter] public VendorService VendorService { get; set; } = default!;
    #endregion

    protected override void OnInitialized()
    {
        this.Id = "pg-" + Guid.NewGuid().ToString();
        base.OnInitialized(); 
    }

    public string Id { get; set; } = default!;

    /// <summary>
    /// Starts false and is never changed by this class.
    /// </summary>
    public bool IsLoaded { get; set; } = false;

    #region Injections & Initializations

    [Inject] protected IConfiguration Config { get; set; } = default!;
    [Inject] protected NavigationManager NavM { get; set; } = default!;
    [Inject] protected CustomAuthenticationStateProvider CASP { get; set; } = default!;
    [Inject] public AppJS JS { get; set; } = default!;
    [Inject] protected ILocalStorageService LocalStorage { get; set; } = default!;
    [Inject] protected WebApiService Was { get; set; } = default!;
    [Inject] public VendorImageService VendorImageService { get; set; } = default!;
    [Inject] public OrderService OrderService { get; set; } = default!;

    /// <summary>
    /// Stays at its default until GetLiuAsync succeeds. A later failed call leaves the earlier
    /// value in place.
    /// </summary>
    public ClaimUser Liu { get; private set; } = default!;
    internal async Task<bool> GetLiuAsync()
    {
        var result = await CASP.GetLoggedInUser();
        // On failure it returns false without touching Liu, so callers must check the returned
        // bool before reading Liu.
        if (result.IsSuccess() == false) { return false; }
        Liu = result.Data!;
        return true;
    }

    #endregion

    #region Progress & Toast Messages

    public bool IsLoading { get; set; }

    public void ProgressStart()
    {
        // IsLoading is set and rendered before the message is sent, so the page shows its own
        // loading state even when nobody listens.
        IsLoading = true;
        StateHasChanged();
        WeakReferenceMessenger.Default.Send(new ProgressMessage(isRunning: true));
    }

    public Result ProgressStop(bool stateHasChanged = true)
    {
        // Cleared before the optional render so that render already reflects the stopped state.
        IsLoading = false;
        if (stateHasChanged) { StateHasChanged(); }
        WeakReferenceMessenger.Default.Send(new ProgressMessage(isRunning: false));
        return Result.Ok();
    }

    public Result ShowError(string message, bool progressStop = true, bool stateHasChanged = true)
    {
        WeakReferenceMessenger.Default.Send(new ToastMessage(type: NotificationType.Error, message: message));
        if (progressStop) { ProgressStop(stateHasChanged); }
        // A failed Result without a message is returned, so the text reaches the user only through
        // the toast.
        return Result.Fail();
    }
    public Result ShowError(Result result, bool progressStop = true, bool stateHasChanged = true)
    {
        WeakReferenceMessenger.Default.Send(new ToastMessage(type: NotificationType.Error, message: result.Message));
        if (progressStop) { ProgressStop(stateHasChanged); }
        // The caller's result is returned unchanged, keeping its message and data for further
        // handling.
        return result;
    }
    public Result<T> ShowError<T>(Result<T> result, bool progressStop = true, bool stateHasChanged = true)
    {
        WeakReferenceMessenger.Default.Send(new ToastMessage(type: NotificationType.Error, message: result.Message));
        if (progressStop) { ProgressStop(stateHasChanged); }
        return result;
    }

    public void ShowInfo(string message, bool progressStop = true, bool stateHasChanged = true)
    {
        WeakReferenceMessenger.Default.Send(new ToastMessage(type: NotificationType.Info, message: message));
        if (progressStop) { ProgressStop(stateHasChanged); }
    }
    public void ShowSuccess(string message, bool progressStop = true, bool stateHasChanged = true)
    {
        WeakReferenceMessenger.Default.Send(new ToastMessage(type: NotificationType.Success, message: message));
        if (progressStop) { ProgressStop(stateHasChanged); }
    }
    public void ShowWarning(string message, bool progressStop = true, bool stateHasChanged = true)
    {
        WeakReferenceMessenger.Default.Send(new ToastMessage(type: NotificationType.Warning, message: message));
        if (progressStop) { ProgressStop(stateHasChanged); }
    }
    #endregion

    #region Dispose
    /// <summary>
    /// Does nothing here. Derived pages that register on the messenger can unregister in an
    /// override.
    /// </summary>
    public virtual void Dispose()
    {
    }
    #endregion

}
