/*
 * Shows an outlet's popups and banners when an OutletMessage arrives within the circuit. The
 * fetched data is stored in PopupsAndBanners, then the carousel and modal ids are passed to JS.
 * Whether the modal opens is remembered in local storage under a key built from the data's
 * TimeStamp, so a closed modal stays hidden until the data carries a new TimeStamp. Dispose
 * removes the message registration.
 */
using Blazored.LocalStorage;
using CommunityToolkit.Mvvm.Messaging;
using Ralsara.Client.Vendor.Library.Services.Javascript;
using Ralsara.Client.Vendor.Library.Utils.ComponentMessages;
using Ralsara.Shared.ApiUtils;
using Ralsara.Shared.Domains.Outlet.Dtos;
using Ralsara.Shared.Domains.Outlet.Requests;
using Ralsara.Shared.Utils;
using Microsoft.AspNetCore.Components;

namespace Ralsara.Client.Vendor.Library.Shared.Components;

public class PopupsAndBannersComponentVM : ComponentBase, IDisposable
{
    [Inject] protected AppJS JS { get; set; }

    [Inject] protected WebApiService Was { get; set; }

    [Inject] protected ILocalStorageService LocalStorage { get; set; }

    private string modalLocalStorageKey;

    protected override void OnInitialized()
    {
        // WeakReferenceMessenger registration
        WeakReferenceMessenger.Default.RegisterInCircuit<OutletMessage>(this, (_, m) => { HandleOutletMessage(m); });

        // Guid suffixes keep the ids distinct when more than one instance is on the page.
        CarouselId = "carousel_" + Guid.NewGuid();
        ModalId = "modal_" + Guid.NewGuid();
        base.OnInitialized();
    }

    #region FIELDS

    internal PopupsAndBannersDto PopupsAndBanners { get; set; }
    internal string CarouselId { get; set; }
    internal string ModalId { get; set; }

    #endregion

    #region EVENTS

    internal async void GetPopupsAndBannersForOutlet(Guid outletId)
    {
        var response = await Was.PostAsync<PopupsAndBannersGetForOutletResponse>(new PopupsAndBannersGetForOutletRequest(outletId));

        if (!response.IsSuccess())
            return;

        // A missing payload leaves PopupsAndBanners null and returns before any re-render or JS
        // call.
        PopupsAndBanners = response.Data?.PopupsAndBanners;

        if (PopupsAndBanners == null)
            return;

        StateHasChanged();

        // The key must be set before InitializeModal, which reads and writes it.
        modalLocalStorageKey = $"ModalWasClosed_{PopupsAndBanners?.TimeStamp}";

        InitializeCarousel();
        InitializeModal();
    }

    private void InitializeCarousel()
    {
        JS.CarouselInit(CarouselId);
    }

    private async void InitializeModal()
    {
        var shouldOpen = await ShouldOpenModal();

        if (shouldOpen)
        {
            // Writes false for this key before opening, so the flag exists even if the modal is
            // never closed.
            await LocalStorage.SetItemAsync(modalLocalStorageKey, false);

            JS.ModalOpen(ModalId);
            StateHasChanged();
        }
    }

    internal async void CloseModal()
    {
        // Mark the modal as closed so that the next time they come to Ralsara, they can't see it.
        await LocalStorage.SetItemAsync(modalLocalStorageKey, true);
    }

    private async Task<bool> ShouldOpenModal()
    {
        var modalWasClosed = await ModalWasClosed();

        return !modalWasClosed;
    }

    private async Task<bool> ModalWasClosed()
    {
        // Reads the flag as a bool; the modal opens unless true was stored for this key.
        var result = await LocalStorage.GetItemAsync<bool>(modalLocalStorageKey);

        return result;
    }

    private void HandleOutletMessage(OutletMessage message)
    {
        // Messages without an outlet are ignored.
        if (message.Outlet != null) GetPopupsAndBannersForOutlet(message.Outlet.Id);
    }

    public void Dispose()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
    }

    #endregion
}
