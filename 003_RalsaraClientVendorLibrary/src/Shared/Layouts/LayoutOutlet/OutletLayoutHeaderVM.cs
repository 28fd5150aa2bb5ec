/*
 * Header view-model for the outlet layout. It listens for OutletMessage broadcasts, keeps only the
 * received outlet's FriendlyId and re-renders. It offers the same order and contact navigation as
 * the footer. Registration happens in OnInitialized and Dispose removes it.
 */
using CommunityToolkit.Mvvm.Messaging;

using Ralsara.Client.Vendor.Library.Services;
using Ralsara.Client.Vendor.Library.Services.Navigation;
using Ralsara.Client.Vendor.Library.Shared;
using Ralsara.Client.Vendor.Library.Utils.ComponentMessages;
using Ralsara.Shared.Domains.Vendor.Dtos;
using Ralsara.Shared.Services;
using Microsoft.AspNetCore.Components;
using System;

namespace Ralsara.Client.Vendor.Library.Shared.Layouts.LayoutOutlet;

public class OutletLayoutHeaderVM : LayoutComponentBase, IDisposable
{
    [CascadingParameter] protected VendorService VendorService { get; set; } = default!;
    [Inject] protected NavigationManager NavM { get; set; } = default!;

    protected override void OnInitialized()
    {
        WeakReferenceMessenger.Default.RegisterInCircuit<OutletMessage>(this, (r, m) =>
        {
            HandleOutletMessage(m);
        });
        base.OnInitialized();
    }
    public string? OutletFriendlyId { get; set; }

    internal void NavigateToOrderPage()
    {
        // A null or blank id, the state before any message arrives, makes the call a no-op.
        if (string.IsNullOrWhiteSpace(OutletFriendlyId)) { return; }
        NavM.NavigateTo(NavS.Order(OutletFriendlyId));
    }

    internal void NavigateToContactPage()
    {
        if (string.IsNullOrWhiteSpace(OutletFriendlyId)) { return; }
        NavM.NavigateTo(NavS.Contact(OutletFriendlyId));
    }


    private void HandleOutletMessage(OutletMessage message)
    {
        // The null-conditional access stores null when the message holds no outlet, which disables
        // navigation again.
        OutletFriendlyId = message.Outlet?.FriendlyId;
        StateHasChanged();
    }

    public void Dispose()
    {
        // Removes all of this instance's messenger registrations so a disposed header no longer
        // re-renders on outlet messages.
        WeakReferenceMessenger.Default.UnregisterAll(this);
    }
}
