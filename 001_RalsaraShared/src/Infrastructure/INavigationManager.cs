/*
 * Abstracts navigation, including the logout redirect WebApiService uses after a failed refresh.
 */
namespace Ralsara.Shared.Infrastructure;

public interface INavigationManager
{
    void NavigateTo(string url, bool forceLoad = false);
    void LogoutAndNavigateToLogin();
}
