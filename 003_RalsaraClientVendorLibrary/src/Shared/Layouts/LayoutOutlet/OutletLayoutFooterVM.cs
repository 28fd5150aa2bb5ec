/*
 * Footer view-model for the outlet layout. It registers for OutletMessage broadcasts in
 * OnInitialized, stores the received outlet and asks for a re-render. Its callbacks navigate to
 * that outlet's order or contact page by FriendlyId. Outlet starts null, so navigation does
 * nothing until a message has arrived.
 */
using CommunityToolkit.Mvvm.Messaging;
using Ralsara.Client.Vendor.Library.Services.Navigation;
using Ralsara.Client.Vendor.Library.Utils.ComponentMessages;
using Ralsara.Shared.Domains.Outlet.Dtos;
using Microsoft.AspNetCore.Components;
using System;

namespace Ralsara.Client.Vendor.Library.Shared.Layouts.LayoutOutlet;

public class OutletLayoutFooterVM : LayoutComponentBase , IDisposable
{
    #region Injections
    [CascadingParameter] protected VendorService VendorService { get; set; } = default!;
    [Inject] protected NavigationManager NavM { get; set; } = default!;
    #endregion

    protected override void OnInitialized()
    {
        WeakReferenceMessenger.Default.RegisterInCircuit<OutletMessage>(this, (r, m) =>
        {
            HandleOutletMessage(m);
        });

        base.OnInitialized();
    }

    #region State Memebers
    internal OutletDto? Outlet { get; set; }
    #endregion

    #region Call Backs
    internal void NavigateToOrderPage()
    {
        // Returns silently while no outlet has arrived or its FriendlyId is blank, so no route is
        // built from an empty id.
        if (string.IsNullOrWhiteSpace(Outlet?.FriendlyId)) { return; }
        NavM.NavigateTo(NavS.Order(Outlet.FriendlyId));
    }

    internal void NavigateToContactPage()
    {
        if (string.IsNullOrWhiteSpace(Outlet?.FriendlyId)) { return; }
        NavM.NavigateTo(NavS.Contact(Outlet.FriendlyId));
    }
    #endregion

    #region Message handler
    private void HandleOutletMessage(OutletMessage message)
    {
        Outlet = message.Outlet;
        // The message arrives outside a UI event, so the footer renders the new outlet only after
        // this explicit request.
        StateHasChanged();
    }
    #endregion

    #region Disposing
    public void Dispose()
    {
        // Drops every registration this instance holds on the default messenger, so a removed
        // footer stops handling outlet messages.
        WeakReferenceMessenger.Default.UnregisterAll(this);
    }
    #endregion



}
