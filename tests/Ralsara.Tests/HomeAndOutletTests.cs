/*
 * Drives the vendor web app through VendorAppContext, which renders the real routes against the
 * in-process stub API and a fake browser, and checks the home page, postcode search, the outlet
 * map, the single-outlet choice redirect and custom content pages. Each test builds its own
 * context, may edit the stub's data before opening a page, and then waits for markup or the
 * navigation URI instead of asserting at once, because loading runs asynchronously. Some checks
 * read the JS calls recorded by the fake browser rather than the markup.
 */
using Bunit;
using Ralsara.Client.Vendor.Library.Shared.Components;
using Ralsara.Shared.Domains.Outlet.Dtos;
using static Ralsara.Tests.VendorAppContext;

namespace Ralsara.Tests;

/// <summary>Start, home page, outlet search and map, outlet choice and content pages.</summary>
public class HomeAndOutletTests
{
    [Fact]
    public void Home_shows_the_vendors_enabled_index_content_in_order_with_header_and_footer()
    {
        using var app = new VendorAppContext();

        var home = app.Open("/");

        home.WaitForAssertion(() => Assert.Contains("Welcome to Ralsara Demo Kitchen", home.Markup));
        // Comparing IndexOf positions checks that the welcome block is rendered before the pizza
        // block, following the vendor's content order.
        Assert.True(home.Markup.IndexOf("Welcome to Ralsara Demo Kitchen") < home.Markup.IndexOf("Stone-baked pizzas"));
        Assert.DoesNotContain("This block is switched off", home.Markup);
        Assert.Contains("About Us", home.Markup);
        Assert.Contains("Powered by", home.Markup);
        Assert.Contains(app.Browser.Invocations, q => q.Identifier == "addCss" && (string)q.Args[0]! == "http://localhost/storage/vendor/demo/css/app.min.css");

        // A second context gets its own stub server and data, so breaking the index contents here
        // leaves the first app untouched.
        using var failing = new VendorAppContext();
        failing.Stub.Data.IndexContents = null!; // the stand-in fails the index content request
        var failed = failing.Open("/");
        failed.WaitForAssertion(() => Assert.Contains("Failed to load the Index Content!", failed.Markup));
    }

    [Fact]
    public void Postcode_search_lists_outlets_by_distance_and_refuses_an_unknown_postcode()
    {
        using var app = new VendorAppContext();
        var home = app.Open("/");

        // Change sets the input's value and raises its change event, and the form submit then runs
        // the search for that postcode.
        home.WaitForElement("#outlet-search").Change("M14 6CC");
        home.Find("form").Submit();
        home.WaitForAssertion(() => Assert.Contains("2 results", home.Find(".outlet-search-results").TextContent));
        var results = home.Find(".outlet-search-results").TextContent;
        // The nearer outlet must come first; passing the whole text as the message shows the
        // listed order when this fails.
        Assert.True(results.IndexOf("Ralsara Park Road") < results.IndexOf("Ralsara High Street"), results);

        home.Find("#outlet-search").Change("ZZ9 9ZZ");
        home.Find("form").Submit();
        home.WaitForAssertion(() => Assert.Contains("Invalid Postcode", home.Markup));
        Assert.Contains("No locations near you", home.Find(".outlet-search-results").TextContent);
    }

    [Fact]
    public async Task Map_draws_every_outlet_and_picking_one_opens_its_order_page()
    {
        using var app = new VendorAppContext();
        var home = app.Open("/");

        // The local function rebuilds its list from the recorded calls on every use, giving
        // friendly ids in the order addOutletToMap was invoked.
        string[] Drawn() => app.Browser.Invocations.Where(q => q.Identifier == "addOutletToMap").Select(q => ((OutletDto)q.Args[0]!).FriendlyId!).ToArray();
        // The map draws outside the render, so this polls; SpinUntil returns false on timeout
        // instead of throwing, leaving the failure to the assertion below.
        SpinWait.SpinUntil(() => Drawn().Length == 2, TimeSpan.FromSeconds(10));
        Assert.Equal(["high-street", "park-road"], Drawn());
        // InvokeAsync runs the selection on the renderer's dispatcher, as a callback from the
        // map's JS would.
        await home.InvokeAsync(() => home.FindComponent<OutletMapComponent>().Instance.OutletSelected("park-road"));

        Assert.EndsWith("/park-road/order", app.Nav.Uri);
    }

    [Fact]
    public void Choice_with_a_single_outlet_goes_straight_to_its_order_page()
    {
        using var app = new VendorAppContext();
        // With park-road removed only one outlet is left, which is the case where the choice page
        // skips the list.
        app.Stub.Data.Outlets.RemoveAll(q => q.FriendlyId == "park-road");

        var choice = app.Open("/choice");

        choice.WaitForAssertion(() => Assert.EndsWith("/high-street/order", app.Nav.Uri));
    }

    [Fact]
    public void About_us_shows_the_vendors_page_and_a_disabled_page_goes_home()
    {
        using var app = new VendorAppContext();
        // The test disables custom page type 2 and expects /franchise to send the browser home.
        app.Stub.Data.CustomPages.Single(q => q.CustomPageType.Id == 2).IsEnabled = false;

        var about = app.Open("/aboutus");
        about.WaitForAssertion(() => Assert.Contains("has served the city since 2010", about.Markup));

        app.Nav.NavigateTo("/franchise");
        about.WaitForAssertion(() => Assert.Equal("http://localhost/", app.Nav.Uri));
    }
}
