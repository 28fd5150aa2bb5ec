/*
 * Base for child components. On initialization each instance gets a unique cmp_ id. It injects
 * navigation and receives the cascaded VendorService. Its helpers broadcast ProgressMessage and
 * ToastMessage on the default WeakReferenceMessenger to whatever listeners are registered. The
 * error, info, success and warning helpers each send a toast and, by default, also end progress
 * and re-render this component.
 */
using CommunityToolkit.Mvvm.Messaging;
using Ralsara.Client.Vendor.Library.Shared;
using Ralsara.Client.Vendor.Library.Utils.ComponentMessages;
using Ralsara.Shared.ClientDefinitions;
using Ralsara.Shared.Utils;
using Microsoft.AspNetCore.Components;
using System;

namespace Ralsara.Client.Vendor.Library.Utils.Dev;
public class ComponentVMBase : ComponentBase
{
    protected override void OnInitialized()
    {
        // A new Guid per instance keeps ids distinct, giving cmp_ followed by the Guid's 36
        // characters.
        this.Id = "cmp_" + Guid.NewGuid().ToString();
        base.OnInitialized();
    }

    public string Id { get; set; } = default!;

    [Inject] protected NavigationManager NavM { get; set; } = default!;

    [CascadingParameter] protected VendorService VendorService { get; set; } = default!;

    #region Progress & Toast Messages
    public void ProgressStart()
    {
        WeakReferenceMessenger.Default.Send(new ProgressMessage(isRunning: true));
    }

    public Result ProgressStop(bool stateHasChanged = true)
    {
        // The re-render happens before the stop message; pass false when the caller renders by
        // other means.
        if (stateHasChanged){ StateHasChanged(); }
        WeakReferenceMessenger.Default.Send(new ProgressMessage(isRunning: false));
        return Result.Ok();
    }

    public Result ShowError(string message, bool progressStop = true, bool stateHasChanged = true)
    {
        WeakReferenceMessenger.Default.Send(new ToastMessage(type: NotificationType.Error, message: message));
        if (progressStop){ ProgressStop(stateHasChanged); }
        // Fail is called without a message, so only the toast carries the text; callers can write
        // return ShowError(...).
        return Result.Fail();
    }
    public Result ShowError(Result result, bool progressStop = true, bool stateHasChanged = true)
    {
        // The Result overloads reuse its Message as toast text and return the same instance,
        // keeping its data intact.
        WeakReferenceMessenger.Default.Send(new ToastMessage(type: NotificationType.Error, message: result.Message));
        if (progressStop){ ProgressStop(stateHasChanged); }
        return result;
    }
    public Result<T> ShowError<T>(Result<T> result, bool progressStop = true, bool stateHasChanged = true)
    {
        WeakReferenceMessenger.Default.Send(new ToastMessage(type: NotificationType.Error, message: result.Message));
        if (progressStop){ ProgressStop(stateHasChanged); }
        return result;
    }

    public void ShowInfo(string message, bool progressStop = true, bool stateHasChanged = true)
    {
        WeakReferenceMessenger.Default.Send(new ToastMessage(type: NotificationType.Info, message: message));
        if (progressStop){ ProgressStop(stateHasChanged); }
    }
    public void ShowSuccess(string message, bool progressStop = true, bool stateHasChanged = true)
    {
        WeakReferenceMessenger.Default.Send(new ToastMessage(type: NotificationType.Success, message: message));
        if (progressStop) { ProgressStop(stateHasChanged); }
    }
    public void ShowWarning(string message, bool progressStop = true, bool stateHasChanged = true)
    {
        WeakReferenceMessenger.Default.Send(new ToastMessage(type: NotificationType.Warning, message: message));
        if (progressStop){ ProgressStop(stateHasChanged); }
    }
    #endregion

}
