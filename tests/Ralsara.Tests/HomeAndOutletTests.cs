using Bunit;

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
        Assert.True(home.Markup.IndexOf("Welcome to Ralsara Demo Kitchen") < home.Markup.IndexOf("Stone-baked pizzas"));
        Assert.DoesNotContain("This block is switched off", home.Markup);
        Assert.Contains("About Us", home.Markup);
        Assert.Contains("Powered by", home.Markup);
        Assert.Contains(app.Browser.Invocations, q => q.Identifier == "addCss" && (string)q.Args[0]! == "http://localhost/storage/vendor/demo/css/app.min.css");
    }
}
