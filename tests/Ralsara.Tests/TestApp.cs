using System.Text.Json;
using Bunit;
using Bunit.TestDoubles;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Ralsara.Api.Stub;
using Ralsara.Client.Vendor.Library.Shared;
using Ralsara.Client.Vendor.Web;
using Ralsara.Client.Vendor.Web.Components;
using Ralsara.Shared.ApiUtils;
using Ralsara.Shared.Services;

namespace Ralsara.Tests;

/// <summary>The API stand-in, in process, with its settings overridable per test.</summary>
public class StubServer(Dictionary<string, string?>? settings = null) : WebApplicationFactory<StubApi>
{
    public StubData Data => Services.GetRequiredService<StubData>();

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        foreach (var setting in settings ?? []) { builder.UseSetting(setting.Key, setting.Value); }
    }
}

/// <summary>The browser as the web app's JS sees it: a local storage, Stripe.js declining, everything else answered empty.</summary>
public class FakeBrowser : IJSRuntime
{
    public Dictionary<string, string> LocalStorage { get; } = [];
    public List<(string Identifier, object?[] Args)> Invocations { get; } = [];

    public ValueTask<TValue> InvokeAsync<TValue>(string identifier, object?[]? args)
    {
        args ??= [];
        Invocations.Add((identifier, args));
        object? result = identifier switch
        {
            "localStorageGetItem" or "localStorage.getItem" => LocalStorage.GetValueOrDefault((string)args[0]!),
            "localStorageSetItem" or "localStorage.setItem" => LocalStorage[(string)args[0]!] = (string)args[1]!,
            "localStorageRemoveItem" or "localStorage.removeItem" => LocalStorage.Remove((string)args[0]!),
            "paymentstripeInit" => "",
            "paymentstripePayAsync" => "Your card was declined.",
            _ => null,
        };
        return ValueTask.FromResult(result is TValue value ? value : default!);
    }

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

    public VendorAppContext(Dictionary<string, string?>? stubSettings = null)
    {
        Stub = new StubServer(stubSettings);
        var config = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["ApiUrl"] = "http://localhost/api/",
            ["VendorStorageRoute"] = "http://localhost/storage/",
            ["AppIdentification"] = "demo",
            ["StripeRalsaraClientKey"] = "pk_test_ralsara_demo",
            ["FacebookClientId"] = "000000000000000",
        }).Build();

        Services.AddSingleton<IConfiguration>(config);
        Services.AddRalsaraVendorApp(config);
        Services.AddHttpClient(WebApiService.HttpClientName).ConfigurePrimaryHttpMessageHandler(() => Stub.Server.CreateHandler());
        Services.AddHttpClient(VendorImageService.HttpClientName).ConfigurePrimaryHttpMessageHandler(() => Stub.Server.CreateHandler());
        Services.AddSingleton<IJSRuntime>(Browser);
    }

    /// <summary>Opens the url in the app and waits until the vendor is loaded and the page has rendered.</summary>
    public IRenderedComponent<Routes> Open(string url)
    {
        Nav.NavigateTo(url);
        var app = Render<Routes>();
        app.WaitForState(() => app.FindComponent<VendorService>().Instance.VendorInfo != null, TimeSpan.FromSeconds(10));
        return app;
    }

    /// <summary>Logs the seeded customer in as the login page does and keeps the tokens in the fake browser.</summary>
    public void StoreTokens(string jwtToken, string refreshToken)
    {
        Browser.LocalStorage["jwtToken"] = JsonSerializer.Serialize(jwtToken);
        Browser.LocalStorage["refreshToken"] = JsonSerializer.Serialize(refreshToken);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing) { Stub.Dispose(); }
        base.Dispose(disposing);
    }
}
