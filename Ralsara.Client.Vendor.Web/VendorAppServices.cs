/*
 * Registers what the vendor library needs: named HTTP clients for the API and vendor-storage
 * addresses from configuration, browser local storage, authorization, and the app's scoped
 * services.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components.Authorization;
using Ralsara.Client.Vendor.Library.Services;
using Ralsara.Client.Vendor.Library.Services.Javascript;
using Ralsara.Client.Vendor.Library.Services.Order;
using Ralsara.Shared.ApiUtils;
using Ralsara.Shared.Infrastructure;
using Ralsara.Shared.Services;

namespace Ralsara.Client.Vendor.Web;

public static class VendorAppServices
{
    /// <summary>Everything the vendor library injects, with the API and storage addresses from the settings.</summary>
    public static IServiceCollection AddRalsaraVendorApp(this IServiceCollection services, IConfiguration config)
    {
        // This is a static value set before registration, so it applies to every WebApiService
        // instance in the process.
        WebApiService.HostingApp = "Vendor";

        // The ! assumes that the ApiUrl and VendorStorageRoute settings exist. If one is missing,
        // new Uri throws when that client is created.
        services.AddHttpClient(WebApiService.HttpClientName, client => client.BaseAddress = new Uri(config["ApiUrl"]!));
        services.AddHttpClient(VendorImageService.HttpClientName, client => client.BaseAddress = new Uri(config["VendorStorageRoute"]!));
        services.AddBlazoredLocalStorage();
        services.AddAuthorizationCore();

        services.AddScoped<ITokenStorage, TokenStorage>();
        services.AddScoped<INavigationManager, NavigationManagerService>();
        services.AddScoped<CustomAuthenticationStateProvider>();
        // This resolves the same scoped CustomAuthenticationStateProvider instance, so consumers
        // of AuthenticationStateProvider share its state within a scope.
        services.AddScoped<AuthenticationStateProvider>(sp => sp.GetRequiredService<CustomAuthenticationStateProvider>());
        services.AddScoped<WebApiService>();
        services.AddScoped<VendorImageService>();
        services.AddScoped<AppJS>();
        services.AddScoped<OrderService>();
        return services;
    }
}
