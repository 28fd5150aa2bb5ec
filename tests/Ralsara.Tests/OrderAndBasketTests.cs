/*
 * Exercises the order page and basket through the rendered app: menu loading, the closed-today
 * notice, the order kept in local storage, product option limits, meal and buy-one-get-one
 * pricing, and removing and reloading the basket. Tests press buttons found by their visible text
 * and price through the VendorAppContext helpers, then read totals both from OrderService, taken
 * from the same container the page uses, and from the basket footer markup. The fake browser's
 * LocalStorage dictionary carries the order between contexts and can be seeded, or its reads held
 * back, to control when the stored order is read.
 */
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using System.Text.Json;
using Ralsara.Client.Vendor.Library.Services.Order;
using Ralsara.Shared.Domains.Order.Dtos;
using Ralsara.Shared.Utils;
using static Ralsara.Tests.VendorAppContext;

namespace Ralsara.Tests;

/// <summary>Order page, product options, deals and basket.</summary>
public class OrderAndBasketTests
{
    [Fact]
    public void Order_page_lists_the_menu_categories_and_an_unknown_outlet_does_not_crash()
    {
        using var app = new VendorAppContext();

        // OpenOrderPage defaults to high-street and returns only once the order has a type and the
        // page has stopped loading.
        var page = app.OpenOrderPage();

        page.WaitForAssertion(() => Assert.Contains("Classic Burger", page.Markup));
        Assert.True(page.Markup.IndexOf("Pizzas") < page.Markup.IndexOf("Burgers") && page.Markup.IndexOf("Burgers") < page.Markup.IndexOf("Drinks"));
        Assert.Contains("Buy one get one free!", page.Markup);
        Assert.StartsWith("/high-street/order#", page.Find(".category-nav-link").GetAttribute("href")); // scrolls on this page, not home

        // An unknown outlet friendly id must end in the menu failure message rather than an
        // exception out of the render.
        using var other = new VendorAppContext();
        var unknown = other.Open("/nowhere/order");
        unknown.WaitForAssertion(() => Assert.Contains("Failed to load the Menu!", unknown.Markup));
    }

    [Fact]
    public void An_outlet_closed_today_says_so_with_its_opening_times()
    {
        using var app = new VendorAppContext();
        // Index 1 is the outlet opened below at /park-road/order.
        var parkRoad = app.Stub.Data.Outlets[1];
        // Removing every entry for today's weekday, taken from the local clock, leaves the outlet
        // with no hours today.
        parkRoad.OpenTimes!.RemoveAll(q => q.Day == DateTimeOffset.Now.DayOfWeek);

        var page = app.Open("/park-road/order");

        page.WaitForAssertion(() => Assert.Contains("We're closed today!", page.Markup));
        // The first remaining entry's weekday name must appear among the listed opening times; at
        // least one entry has to survive the removal or indexing [0] throws.
        Assert.Contains(parkRoad.OpenTimes[0].Day.ToString(), page.Markup);
    }

    [Fact]
    public async Task A_stored_order_of_another_outlet_read_late_gives_way_to_a_new_order_for_this_outlet()
    {
        using var app = new VendorAppContext();
        var (highStreet, parkRoad) = (app.Stub.Data.Outlets[0], app.Stub.Data.Outlets[1]);
        // The stored order belongs to park-road and is serialized with the shared Json options so
        // the service can read it back.
        app.Browser.LocalStorage["orderCurrentV2"] = JsonSerializer.Serialize(new OrderDto { OutletId = parkRoad.Id, CreatedAt = DateTimeOffset.Now }, Json.Options);
        // While this source is pending, FakeBrowser records each localStorageGetItem call and
        // works out its result, but does not answer it.
        var storageRead = new TaskCompletionSource();
        app.Browser.LocalStorageReady = storageRead.Task;
        var orders = app.Services.GetRequiredService<OrderService>();

        // The order for high-street is requested while the storage read is still held, then
        // released, as a slow browser answers late.
        var getOrder = orders.GetOrderAsync(highStreet);
        storageRead.SetResult();
        await getOrder;
        SpinWait.SpinUntil(() => app.Browser.Invocations.Count(q => q.Identifier == "localStorageGetItem") == 3, TimeSpan.FromSeconds(5)); // the order, its deals, its vouchers

        // The late-read order of the other outlet must not win: the current order ends up
        // belonging to high-street.
        Assert.Equal(highStreet.Id, orders.Order!.OutletId);
    }

    [Fact]
    public void Options_keep_to_their_groups_maximum_and_the_product_goes_in_with_its_total()
    {
        using var app = new VendorAppContext();
        var page = app.OpenOrderPage();
        var order = app.Services.GetRequiredService<OrderService>();

        // The first button whose text contains "Add £8.00" opens that product's options dialog.
        Click(page, "Add £8.00");
        foreach (var topping in new[] { "Mushrooms", "Olives", "Jalapeños" })
        {
            page.FindAll(".modal-dialog-scrollable .form-check").First(q => q.TextContent.Contains(topping)).QuerySelector("input")!.Change(true);
        }
        // The second button in the Mushrooms row is pressed once more; the test expects Mushrooms
        // to stay at quantity 1, kept there by its group's maximum.
        page.FindAll(".modal-dialog-scrollable .form-check").First(q => q.TextContent.Contains("Mushrooms")).QuerySelectorAll("button")[1].Click();
        // Add is pressed before the required "Hot" choice is made, so the dialog stays open with
        // the required-options message.
        page.Find(".modal-dialog-scrollable .modal-footer button.btn-primary").Click();
        Assert.Contains("Please select all required options", page.Find(".modal-dialog-scrollable .modal-footer").TextContent);

        // Choosing Hot fills the required group, and the next Add puts the product in the order.
        page.FindAll(".modal-dialog-scrollable .form-check").First(q => q.TextContent.Contains("Hot")).QuerySelector("input")!.Change(true);
        page.Find(".modal-dialog-scrollable .modal-footer button.btn-primary").Click();

        var margherita = Assert.Single(order.Order!.SelectedProducts);
        Assert.Equal(1, margherita.SelectedOptions.Single(q => q.Name == "Mushrooms").Quantity);
        Assert.Equal(10.30m, margherita.TotalPrice); // 8.00 + 0.80 + 0.60 + 0.70 + 0.20
    }

    [Fact]
    public void Meal_adds_its_price_and_a_bogof_pair_shows_its_discount_in_the_basket()
    {
        using var app = new VendorAppContext();
        var page = app.OpenOrderPage();
        var order = app.Services.GetRequiredService<OrderService>();

        // The meal dialog needs its drink chosen before ConfirmDialog, which waits until the
        // dialog's title has cleared.
        Click(page, "Meal £10.00");
        page.FindAll(".modal-dialog-scrollable .form-check").First(q => q.TextContent.Contains("Lemonade")).QuerySelector("input")!.Change(true);
        ConfirmDialog(page);
        // The £8.00 and £9.50 products form the buy-one-get-one pair, and the cheaper one, 8.00,
        // is expected as the product discount.
        AddToBasket(page, "Add £8.00");
        AddToBasket(page, "Add £9.50");

        Assert.Contains(order.Order!.SelectedProducts, q => q.Name == "Classic Burger Meal" && q.TotalPrice == 10.00m);
        Assert.Equal(8.00m, order.Order.ProductDiscount);
        page.WaitForAssertion(() => Assert.Contains("£19.50", page.Find(".card-footer").TextContent)); // 10.00 + 8.00 + 9.50 - 8.00
    }

    [Fact]
    public void Removing_a_basket_item_updates_the_total_and_the_basket_outlives_a_reload()
    {
        using var app = new VendorAppContext();
        var page = app.OpenOrderPage();
        AddToBasket(page, "Add £1.50");
        AddToBasket(page, "Add £6.50");
        page.WaitForAssertion(() => Assert.Contains("£6.70", page.Find(".card-footer").TextContent)); // 1.50 + 6.50 - 20%

        // Only the basket dialog's Checkout dismisses a modal, and the remove link keeps the browser on the page.
        Assert.All(page.FindAll(".card-footer button"), q => Assert.Equal(q.Closest(".modal") != null, q.HasAttribute("data-bs-dismiss")));
        // The first Remove link belongs to the first product in the basket list.
        var remove = page.FindAll("a[data-bs-title='Remove from cart']")[0];
        // bUnit renders @onclick:preventDefault as this attribute, which stops the anchor from
        // following its href when clicked.
        Assert.True(remove.HasAttribute("blazor:onclick:preventDefault"));
        remove.Click();

        page.WaitForAssertion(() => Assert.Contains("£5.20", page.Find(".card-footer").TextContent));
        using var reloaded = new VendorAppContext();
        // Copying every stored key into a fresh context imitates reloading the page in the same
        // browser.
        foreach (var item in app.Browser.LocalStorage) { reloaded.Browser.LocalStorage[item.Key] = item.Value; }
        var again = reloaded.OpenOrderPage();
        again.WaitForAssertion(() => Assert.Contains("Chicken Burger", again.Find(".list-group").TextContent));
    }
}
