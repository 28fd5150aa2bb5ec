using System.Collections.Concurrent;
using Bunit;
using Bunit.TestDoubles;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Ralsara.Api.Stub;
using Ralsara.Client.Vendor.Library.Pages.Outlet.Order;
using Ralsara.Client.Vendor.Library.Services;
using Ralsara.Client.Vendor.Library.Services.Order;
using Ralsara.Client.Vendor.Library.Shared;
using Ralsara.Client.Vendor.Web;
using Ralsara.Client.Vendor.Web.Components;
using Ralsara.Shared.ApiUtils;
using Ralsara.Shared.Services;
using Ralsara.Shared.VendorApp.Domains.Authentication.Requests;

namespace Ralsara.Tests;

/// <summary>The API stand-in, in process, with its settings overridable per test.</summary>
public class StubServer(Dictionary<string, string?>? settings = null) : WebApplicationFactory<StubApi>
{
    /// <summary>
    /// Reading Services starts the stub host if it is not already running.
    /// </summary>
    public StubData Data => Services.GetRequiredService<StubData>();

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        // Every pair overrides a stub setting of the same key. With null, nothing is overridden.
        foreach (var setting in settings ?? []) { builder.UseSetting(setting.Key, setting.Value); }
    }
}

/// <summary>The browser as the web app's JS sees it: a local storage, Stripe.js declining, everything else answered empty.</summary>
public class FakeBrowser : IJSRuntime
{
    public ConcurrentDictionary<string, string> LocalStorage { get; } = [];
    /// <summary>
    /// Every call is recorded in order, including the ones answered with null.
    /// </summary>
    public ConcurrentQueue<(string Identifier, object?[] Args)> Invocations { get; } = [];
    /// <summary>Local storage reads answer once this is done, as a slow browser answers late.</summary>
    public Task LocalStorageReady { get; set; } = Task.CompletedTask;

    public async ValueTask<TValue> InvokeAsync<TValue>(string identifier, object?[]? args)
    {
        // A null args becomes empty so the call can be recorded. Storage calls still need their
        // arguments.
        args ??= [];
        Invocations.Enqueue((identifier, args));
        // Both spellings of each storage call use the same dictionary. Stripe payment always
        // returns a decline message.
        object? result = identifier switch
        {
            "localStorageGetItem" or "localStorage.getItem" => LocalStorage.GetValueOrDefault((string)args[0]!),
            "localStorageSetItem" or "localStorage.setItem" => LocalStorage[(string)args[0]!] = (string)args[1]!,
            "localStorageRemoveItem" or "localStorage.removeItem" => LocalStorage.TryRemove((string)args[0]!, out _),
            "paymentstripeInit" => "",
            "paymentstripePayAsync" => "Your card was declined.",
            _ => null,
        };
        // Only this spelling waits. The value was read before the wait, so a write made during the
        // wait is not returned.
        if (identifier == "localStorageGetItem") { await LocalStorageReady; }
        // A result of another type, or null, comes back as TValue's default.
        return result is TValue value ? value : default!;
    }

    /// <summary>
    /// The cancellation token is ignored.
    /// </summary>
    public ValueTask<TValue> InvokeAsync<TValue>(string identifier, CancellationToken cancellationToken, object?[]? args) => InvokeAsync<TValue>(identifier, args);
}

/// <summary>
/// The vendor web app as Program.cs joins it (the real service registration and Routes), rendered by bUnit against the in-process stand-in.
/// </summary>
public class VendorAppContext : BunitContext
{
    public StubServer Stub { get; }
    public FakeBrowser Browser { get; } = new();
    public BunitNavigationManager Nav => Services.GetRequiredService<BunitNavigationManager>();
    public WebApiService Api => Services.GetRequiredService<WebApiService>();

    /// <summary>
    /// Every wait without its own timeout, such as those in OpenOrderPage and ConfirmDialog, gets
    /// 10 seconds.
    /// </summary>
    static VendorAppContext() => DefaultWaitTimeout = TimeSpan.FromSeconds(10);

    public VendorAppContext(Dictionary<string, string?>? stubSettings = null)
    {
        // The stub is created first, because the handler factories below capture it.
        Stub = new StubServer(stubSettings);
        var config = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["ApiUrl"] = "http://localhost/api/",
            ["VendorStorageRoute"] = "http://localhost/storage/",
            ["AppIdentification"] = "demo",
            ["StripeRalsaraClientKey"] = "pk_test_ralsara_demo",
            ["FacebookClientId"] = "000000000000000",
        }).Build();

        // The configuration is registered before AddRalsaraVendorApp, which is given the same
        // instance.
        Services.AddSingleton<IConfiguration>(config);
        Services.AddRalsaraVendorApp(config);
        Services.AddTransient<IAuthorizationService, DefaultAuthorizationService>(); // in place of bUnit's placeholder
        // Both named clients send their requests into the in-process stub, not over the network.
        Services.AddHttpClient(WebApiService.HttpClientName).ConfigurePrimaryHttpMessageHandler(() => Stub.Server.CreateHandler());
        Services.AddHttpClient(VendorImageService.HttpClientName).ConfigurePrimaryHttpMessageHandler(() => Stub.Server.CreateHandler());
        // This is registered last, and the last registration wins when IJSRuntime is resolved.
        Services.AddSingleton<IJSRuntime>(Browser);
    }

    /// <summary>Opens the url in the app and waits until the vendor is loaded and the page has rendered.</summary>
    public IRenderedComponent<Routes> Open(string url)
    {
        // Navigating before rendering makes Routes render this url's page.
        Nav.NavigateTo(url);
        var app = Render<Routes>();
        app.WaitForState(() => app.FindComponent<VendorService>().Instance.VendorInfo != null, TimeSpan.FromSeconds(10));
        return app;
    }

    /// <summary>Opens an outlet's order page and waits until its order is set up, as a customer waits for the menu.</summary>
    public IRenderedComponent<Routes> OpenOrderPage(string outletFriendlyId = "high-street")
    {
        var page = Open($"/{outletFriendlyId}/order");
        var order = Services.GetRequiredService<OrderService>();
        page.WaitForState(() => order.Order?.OrderType != null && !page.FindComponent<OrderPage>().Instance.IsLoading);
        return page;
    }

    /// <summary>Clicks the first element of the selector whose text contains the given text, once it is there.</summary>
    public static void Click(IRenderedComponent<Routes> app, string text, string selector = "button") =>
        app.WaitForAssertion(() => app.FindAll(selector).First(e => e.TextContent.Contains(text)).Click(), TimeSpan.FromSeconds(10));

    /// <summary>Adds a product on the order page as a customer does: its Add button, then the dialog's Add.</summary>
    public static void AddToBasket(IRenderedComponent<Routes> app, string addButton)
    {
        Click(app, addButton);
        ConfirmDialog(app);
    }

    /// <summary>The product dialog's Add; the dialog clears itself a moment after it closes, and the next product waits for that.</summary>
    public static void ConfirmDialog(IRenderedComponent<Routes> app)
    {
        app.Find(".modal-dialog-scrollable .modal-footer button.btn-primary").Click();
        // The title is empty once the dialog has cleared itself.
        app.WaitForAssertion(() => Assert.Equal("", app.Find(".modal-dialog-scrollable .modal-title").TextContent.Trim()));
    }

    /// <summary>Logs a customer in as the login page does: the stand-in's tokens, kept by the authentication state provider.</summary>
    public async Task LogInAsync(string email = "jane@example.com", string password = "Password1!")
    {
        // Logs in through the API, not the login page, for a customer of the stub's vendor.
        var login = await Api.PostAsync<AuthenticateCustomerResponse>(new AuthenticateCustomerRequest(Stub.Data.Vendor.VendorId, email, password));
        Assert.True(login.IsSuccess(), login.Message);
        await Services.GetRequiredService<CustomAuthenticationStateProvider>().MarkUserAsAuthenticated(login.Data.JwtToken, login.Data.RefreshToken);
    }

    protected override void Dispose(bool disposing)
    {
        // The stub server is disposed together with this context.
        if (disposing) { Stub.Dispose(); }
        base.Dispose(disposing);
    }
}
