using Microsoft.AspNetCore.Components;
using Ralsara.Client.Vendor.Library.Services.Navigation;
using Ralsara.Shared.Infrastructure;

namespace Ralsara.Client.Vendor.Library.Services;

/// <summary>Lets the shared WebApiService navigate, e.g. to log out when a token refresh is refused.</summary>
public class NavigationManagerService(NavigationManager navigationManager) : INavigationManager
{
    /// <summary>
    /// Passes forceLoad through unchanged, so a caller can choose between client-side routing and a
    /// full page reload.
    /// </summary>
    public void NavigateTo(string url, bool forceLoad = false) => navigationManager.NavigateTo(url, forceLoad);

    /// <summary>
    /// Goes to the shared logout route rather than straight to the login page, and does not force a
    /// reload.
    /// </summary>
    public void LogoutAndNavigateToLogin() => navigationManager.NavigateTo(NavS.LogoutAndNavigatetoLogin);
}
