/*
 * Drives checkout, card payment and order tracking through the rendered vendor app. The Checkout
 * helper fills a basket on an outlet's order page, then opens /checkout and waits until it has
 * loaded. Guest and CardPayment build on that helper to reach later steps. Tests then assert on
 * markup, the navigation URI, local storage, OrderService's current order, or the orders and
 * outlets held in app.Stub.Data. Some tests change the seeded outlet data before opening pages, so
 * that changes happen ahead of any rendering.
 */
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using Ralsara.Api.Stub;
using Ralsara.Client.Vendor.Library.Pages.Outlet.Checkout;
using Ralsara.Client.Vendor.Library.Services.Order;
using Ralsara.Client.Vendor.Web.Components;
using Ralsara.Shared.Definitions;
using Ralsara.Shared.Domains.Order.Dtos;
using static Ralsara.Tests.VendorAppContext;

namespace Ralsara.Tests;

/// <summary>Checkout, card payment and order tracking.</summary>
public class CheckoutTests
{
    /// <summary>A basket filled on the order page, then the checkout page.</summary>
    private static IRenderedComponent<Routes> Checkout(VendorAppContext app, params string[] addButtons)
    {
        var page = app.OpenOrderPage();
        foreach (var add in addButtons) { AddToBasket(page, add); }
        app.Nav.NavigateTo("/checkout");
        // The helper waits until OrderService has a payment type and the checkout page has
        // finished loading, so callers do not click on a half-loaded page.
        page.WaitForState(() => app.Services.GetRequiredService<OrderService>().Order?.PaymentType != null && !page.FindComponent<CheckoutPage>().Instance.IsLoading);
        return page;
    }

    private static void Guest(IRenderedComponent<Routes> page)
    {
        page.Find("#first-name").Change("Gus");
        page.Find("#last-name").Change("Guest");
        page.Find("#email").Change("gus@example.com");
        page.Find("#phone-number").Change("7700900999");
    }

    [Fact]
    public void Guest_cash_collection_order_reaches_the_stand_in_with_the_basket_totals_and_opens_its_tracking()
    {
        using var app = new VendorAppContext();
        var page = Checkout(app, "Add £9.50", "Add £1.50");
        Guest(page);
        Click(page, "Collection");
        Click(page, "Cash");

        Click(page, "Place Order");

        page.WaitForAssertion(() => Assert.Contains("/order-track/", app.Nav.Uri));
        var order = Assert.Single(app.Stub.Data.Orders).Order;
        // The tracking URL ends with the id of the single stored order.
        Assert.EndsWith(order.Id.ToString(), app.Nav.Uri);
        Assert.Equal(OrderTypeDefinitions.Collection, order.OrderType);
        Assert.Equal(11.50m, order.PaymentTotal); // 9.50 + 1.50 + 0.50 service charge
        page.WaitForAssertion(() => Assert.Contains("Gus Guest", page.Markup));
        // Placing the order clears the basket order held by OrderService.
        Assert.Null(app.Services.GetRequiredService<OrderService>().Order);
    }

    [Fact]
    public async Task Customer_address_is_checked_for_delivery_again_once_the_basket_falls_below_the_minimum_spend()
    {
        using var app = new VendorAppContext();
        await app.LogInAsync();
        var page = Checkout(app, "Add £9.50", "Add £1.50");
        Click(page, "Delivery");
        Click(page, "5 Market Street", "div.m-1");
        page.WaitForAssertion(() => Assert.Contains("Delivery Charge: £1.5", page.Markup));

        page.FindAll("a[data-bs-title='Remove from cart']")[0].Click(); // the Pepperoni, leaving £1.50
        // Selecting the address again triggers a fresh delivery check against the reduced basket.
        // £1.50 is below the £10 minimum.
        Click(page, "5 Market Street", "div.m-1");

        page.WaitForAssertion(() => Assert.Contains("Minimum spend for delivery is £10.", page.Markup));
    }

    [Fact]
    public async Task Between_two_sessions_today_the_checkout_offers_times_of_the_next_one()
    {
        using var app = new VendorAppContext();
        await app.LogInAsync();
        var now = DateTime.Now;
        // Suppose now is 23:58:30. Then now plus two minutes is 00:00:30 tomorrow, so the Min
        // picks 23:59 today.
        var next = new[] { now.AddMinutes(2), now.Date.AddMinutes(1439) }.Min(); // in two minutes, and still today
        // Outlets[1] is expected to be the outlet routed as park-road.
        var parkRoad = app.Stub.Data.Outlets[1];
        // Today's existing sessions are removed, so only the two added below apply.
        parkRoad.OpenTimes!.RemoveAll(q => q.Day == now.DayOfWeek);
        // This session is open for one minute less than the minutes elapsed today, so it has
        // ended. For example, at 14:30 that is 869 minutes.
        parkRoad.OpenTimes.Add(new() { Day = now.DayOfWeek, OpenForMinutes = (int)now.TimeOfDay.TotalMinutes - 1, CollectionHours = true });
        // The second session starts at next and lasts 60 minutes. That makes it the upcoming
        // session that the schedule options must come from.
        parkRoad.OpenTimes.Add(new() { Day = now.DayOfWeek, OpeningHour = next.Hour, OpeningMinute = next.Minute, OpenForMinutes = 60, CollectionHours = true });
        var page = app.OpenOrderPage("park-road");
        AddToBasket(page, "Add £1.50");

        app.Nav.NavigateTo("/checkout");

        page.WaitForAssertion(() => Assert.NotEmpty(page.FindAll("#schedule-order option")));
    }

    [Fact]
    public void Guest_delivery_beyond_the_delivery_range_is_refused()
    {
        using var app = new VendorAppContext();
        // The basket comes to £17.50, which is above the £10 minimum seen elsewhere, so the
        // refusal can only come from the address.
        var page = Checkout(app, "Add £9.50", "Add £8.00");
        Guest(page);
        Click(page, "Delivery");
        page.Find("#guest-address-line-1").Change("9 Far Road");
        page.Find("#guest-city").Change("Manchester");
        page.Find("#guest-postcode").Change("M20 2DD");

        Click(page, "Get Delivery Charge");
        page.WaitForAssertion(() => Assert.Contains("Delivery is not available to the given address.", page.Markup));
        Click(page, "Cash");
        Click(page, "Place Order");

        // The refusal must appear at the charge lookup and again on placing, and no order may be
        // stored.
        page.WaitForAssertion(() => Assert.Contains("Delivery is not available for the selected address!", page.Markup));
        Assert.Empty(app.Stub.Data.Orders);
    }

    [Fact]
    public void Outlet_voucher_code_changes_the_payment_total_and_an_unknown_code_is_refused()
    {
        using var app = new VendorAppContext();
        var page = Checkout(app, "Add £9.50", "On it's own £7.00", "Add £6.50");
        Click(page, "Collection");
        var code = page.Find("input[placeholder='Enter your discount e-code']");

        // Input fires the input event rather than change, which is how the code field is read.
        code.Input("NOPE");
        Click(page, "Apply");
        page.WaitForAssertion(() => Assert.Contains("Invalid Discount Code!", page.Markup));
        // The field is looked up again instead of reusing code, since a re-render can replace the
        // element.
        page.Find("input[placeholder='Enter your discount e-code']").Input("SAVE10");
        Click(page, "Apply");

        page.WaitForAssertion(() => Assert.Contains("£20.03", page.Markup)); // 21.70 - 2.17 + 0.50
        Assert.Equal(2.17m, app.Services.GetRequiredService<OrderService>().Order!.OrderDiscount); // 10% of 9.50 + 7.00 + 5.20
    }

    /// <summary>A guest's card order for collection, placed by the checkout, on its card payment page.</summary>
    private static IRenderedComponent<Routes> CardPayment(VendorAppContext app)
    {
        var page = Checkout(app, "Add £9.50");
        Guest(page);
        Click(page, "Collection");
        Click(page, "Card");
        Click(page, "Continue to payment");
        page.WaitForAssertion(() => Assert.EndsWith("/checkout/card", app.Nav.Uri));
        // The helper waits for the stored card payment entry, so callers start from a fully
        // prepared payment page.
        page.WaitForAssertion(() => Assert.True(app.Browser.LocalStorage.ContainsKey("orderCardPaymentV2")));
        return page;
    }

    [Fact]
    public void Card_order_goes_to_the_card_payment_page_where_a_declined_card_shows_its_error()
    {
        using var app = new VendorAppContext();
        var page = CardPayment(app);

        // In this test setup, paying on this page produces a declined-card error.
        Click(page, "Pay now");
        page.WaitForAssertion(() => Assert.Contains("Your card was declined.", page.Markup));
    }

    [Fact]
    public void Card_payment_success_callback_opens_the_tracking_of_the_card_order_and_clears_the_stored_card_payment()
    {
        using var app = new VendorAppContext();
        var page = CardPayment(app);

        // Going straight to the success route plays the return from a completed payment.
        app.Nav.NavigateTo("/checkout/card/paymentsuccess");

        // The card order must already be stored as the only order, and tracking opens with its id.
        page.WaitForAssertion(() => Assert.EndsWith("/order-track/" + Assert.Single(app.Stub.Data.Orders).Order.Id, app.Nav.Uri));
        Assert.False(app.Browser.LocalStorage.ContainsKey("orderCardPaymentV2"));
    }

    [Fact]
    public void Without_guest_checkout_the_checkout_asks_to_log_in()
    {
        using var app = new VendorAppContext();
        // The first outlet's flag is changed before the order page opens, so the checkout reads
        // the changed value.
        app.Stub.Data.Outlets[0].EnableGuestCheckout = false;
        var page = app.OpenOrderPage();
        AddToBasket(page, "Add £9.50");

        app.Nav.NavigateTo("/checkout");

        // This text is part of the prompt asking the customer to log in.
        page.WaitForAssertion(() => Assert.Contains("to checkout.", page.Markup));
    }

    [Fact]
    public async Task Logged_in_customer_completes_an_active_order_in_order_tracking()
    {
        using var app = new VendorAppContext();
        await app.LogInAsync();
        var jane = app.Stub.Data.Customers[0];
        var order = new OrderDto
        {
            Id = Guid.NewGuid(), OutletId = app.Stub.Data.Outlets[0].Id, OrderNumber = "1001", OrderStatus = OrderStatusDefinitions.Placed,
            OrderType = OrderTypeDefinitions.Collection, PaymentType = PaymentTypeDefinitions.Cash, OrderByFirstName = "Jane", OrderByLastName = "Doe",
        };
        // The order is stored with the vendor's id and Jane's id, so tracking for the logged-in
        // customer can find it without going through checkout.
        app.Stub.Data.Orders.Add(new StubOrder(order, app.Stub.Data.Vendor.VendorId, jane.Id));

        var page = app.Open("/order-track");
        Click(page, "Click here to stop tracking");

        page.WaitForAssertion(() => Assert.Contains("There is no active order", page.Markup));
        // This reads the status from the same OrderDto instance that was added to the stub. The
        // assertion only holds if that object is changed in place.
        Assert.Equal(OrderStatusDefinitions.Completed.Id, order.OrderStatus.Id);
    }
}
