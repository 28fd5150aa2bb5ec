/*
 * Turns each ToastMessage received within the circuit into a Toast added to Toasts, then
 * re-renders and passes the toast's Id to JS.ToastShow. Dispose removes the registration.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.Messaging;
using Ralsara.Client.Vendor.Library.Services.Javascript;
using Ralsara.Client.Vendor.Library.Utils.ComponentMessages;
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Ralsara.Shared.ClientDefinitions;
using Ralsara.Shared.Utils;
using Microsoft.AspNetCore.Components;

namespace Ralsara.Client.Vendor.Library.Shared.Components;

public class ToastsComponentBase : ComponentVMBase, IDisposable
{
    internal ObservableCollection<Toast> Toasts { get; set; } = new();

    [Inject] protected AppJS JS { get; set; }

    protected override void OnInitialized()
    {
        // WeakReferenceMessenger registration
        WeakReferenceMessenger.Default.RegisterInCircuit<ToastMessage>(this, (_, m) => { HandleToastMessage(m); });

        base.OnInitialized();
    }

    /// <summary>
    /// Maps a NotificationType to a Bootstrap context name; any other value gives an empty string.
    /// </summary>
    private string ConvertToBootstrapType(NotificationType t)
    {
        if (t == NotificationType.Error)
            return "danger";
        if (t == NotificationType.Info)
            return "info";
        if (t == NotificationType.Success)
            return "success";
        if (t == NotificationType.Warning)
            return "warning";
        return "";
    }

    private async void HandleToastMessage(ToastMessage message)
    {
        var toast = new Toast();
        toast.Animation = "true";
        toast.Autohide = "true";
        toast.Delay = 5000;
        toast.Type = ConvertToBootstrapType(message.Type);
        toast.Message = message.Message;

        // Toasts only grows here; nothing in this class removes entries.
        Toasts.Add(toast);

        // Yielding and requesting a render before JS.ToastShow gives the new toast a chance to be
        // rendered before its Id is used.
        await Task.Delay(1);
        StateHasChanged();

        JS.ToastShow(toast.Id);
    }

    public void Dispose()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
    }
}
