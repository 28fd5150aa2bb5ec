using Ralsara.Shared.Definitions;
using Ralsara.Shared.Domains.Order.Dtos;
using Ralsara.Shared.Domains.Services.Requests;
using Ralsara.Shared.VendorApp.Domains.Order.Requests;
using Ralsara.Shared.VendorApp.Domains.Outlet.Requests.Promotion;
using Ralsara.Shared.VendorApp.Domains.Services.Requests;

namespace Ralsara.Tests;

/// <summary>The API stand-in's rules the jobs rest on, asked through the project's own WebApiService.</summary>
public class StubRulesTests
{
    private static DeliveryChargeCalculateRequest Delivery(VendorAppContext app, double[] coordinates, decimal orderValue)
    {
        var outlet = app.Stub.Data.Outlets[0];
        var a = outlet.Address!;
        return new(outlet.Id, a.Latitude, a.Longitude, a.Address1!, a.Address2!, a.City!, a.Postcode!, coordinates[0], coordinates[1], "9 Test Road", "", "Manchester", "", DateTimeOffset.Now, orderValue);
    }

    [Fact]
    public async Task Delivery_charge_comes_from_the_distance_band_and_its_minimum_spend()
    {
        using var app = new VendorAppContext();
        var postcodes = app.Stub.Data.Postcodes;

        var nearUnder = await app.Api.PostAsync<DeliveryChargeCalculateResponse>(Delivery(app, postcodes["M4 5BB"], 9.50m));
        var nearOver = await app.Api.PostAsync<DeliveryChargeCalculateResponse>(Delivery(app, postcodes["M4 5BB"], 10.00m));
        var further = await app.Api.PostAsync<DeliveryChargeCalculateResponse>(Delivery(app, postcodes["M14 6CC"], 12.00m));
        var tooFar = await app.Api.PostAsync<DeliveryChargeCalculateResponse>(Delivery(app, postcodes["M20 2DD"], 50.00m));

        Assert.Equal((false, 1.50m, 10m), (nearUnder.Data.CanDeliver, nearUnder.Data.DeliveryCharge, nearUnder.Data.MinSpend));
        Assert.Equal((true, 1.50m), (nearOver.Data.CanDeliver, nearOver.Data.DeliveryCharge));
        Assert.Equal((false, 3.00m, 15m), (further.Data.CanDeliver, further.Data.DeliveryCharge, further.Data.MinSpend));
        Assert.Equal(3.74, further.Data.Distance, 2);
        Assert.False(tooFar.Data.CanDeliver);
        Assert.Equal(0m, tooFar.Data.MinSpend);
    }

    [Fact]
    public async Task Postcodes_are_found_in_any_case_and_unknown_or_malformed_ones_fail()
    {
        using var app = new VendorAppContext();

        var known = await app.Api.PostAsync<CoordinatesGetFromPostcodeResponse>(new CoordinatesGetFromPostcodeRequest("m4 5bb"));
        var unknown = await app.Api.PostAsync<CoordinatesGetFromPostcodeResponse>(new CoordinatesGetFromPostcodeRequest("ZZ9 9ZZ"));
        var malformed = await app.Api.PostAsync<CoordinatesGetFromPostcodeResponse>(new CoordinatesGetFromPostcodeRequest("not a postcode"));

        Assert.Equal((53.4850, -2.2300), (known.Data.Latitude, known.Data.Longitude));
        Assert.False(unknown.IsSuccess());
        Assert.False(malformed.IsSuccess());
    }

    [Fact]
    public async Task Promotion_code_finds_a_deal_with_its_products_or_the_callers_own_loyalty_voucher()
    {
        using var app = new VendorAppContext();
        var outletId = app.Stub.Data.Outlets[0].Id;

        var deal = await app.Api.PostAsync<PromotionGetByFriendlyCodeResponse>(new PromotionGetByFriendlyCodeRequest(outletId, "burger1"));
        var autoDeal = await app.Api.PostAsync<PromotionGetByFriendlyCodeResponse>(new PromotionGetByFriendlyCodeRequest(outletId, ""));
        var voucherAnonymous = await app.Api.PostAsync<PromotionGetByFriendlyCodeResponse>(new PromotionGetByFriendlyCodeRequest(outletId, "LOYAL3"));
        await app.LogInAsync();
        var voucher = await app.Api.PostAsync<PromotionGetByFriendlyCodeResponse>(new PromotionGetByFriendlyCodeRequest(outletId, "LOYAL3"));

        Assert.Equal("£1 off Classic Burger", deal.Data.Deal.Name);
        Assert.Equal([app.Stub.Data.Menu.Categories[1].Products[0].Id], deal.Data.ProductIds);
        Assert.False(autoDeal.IsSuccess());
        Assert.False(voucherAnonymous.IsSuccess());
        Assert.Equal(3.00m, voucher.Data.CustomerLoyaltyVoucher!.DiscountValue);
    }

    [Fact]
    public async Task Order_create_is_refused_where_the_outlet_forbids_it()
    {
        using var app = new VendorAppContext();
        var parkRoad = app.Stub.Data.Outlets[1];
        var product = new SelectedProductDto { Id = Guid.NewGuid(), Name = "Margherita", BasePrice = 8, TotalPrice = 8, Quantity = 1, AvailableForCollection = true, AvailableForDelivery = true };
        OrderCreateRequest Request(int orderTypeId, int paymentTypeId, bool isGuest) => new(parkRoad.Id, orderTypeId, paymentTypeId, [product], [], [], DateTimeOffset.Now,
            null!, isGuest, "Gus", "Guest", "gus@example.com", 44, "7700900999", 0, false, false);

        var guest = await app.Api.PostAsync<OrderCreateResponse>(Request(OrderTypeDefinitions.Collection.Id, PaymentTypeDefinitions.Cash.Id, true));
        await app.LogInAsync();
        var card = await app.Api.PostAsync<OrderCreateResponse>(Request(OrderTypeDefinitions.Collection.Id, PaymentTypeDefinitions.Stripe.Id, false));
        var delivery = await app.Api.PostAsync<OrderCreateResponse>(Request(OrderTypeDefinitions.Delivery.Id, PaymentTypeDefinitions.Cash.Id, false));
        parkRoad.OrderingEnabled = false;
        var disabled = await app.Api.PostAsync<OrderCreateResponse>(Request(OrderTypeDefinitions.Collection.Id, PaymentTypeDefinitions.Cash.Id, false));

        Assert.Equal("Please login to place an order!", guest.Message);
        Assert.Equal("Card payment is not allowed!", card.Message);
        Assert.Equal("Delivery is not allowed!", delivery.Message);
        Assert.Equal("Ordering is currently disabled by the restaurant!", disabled.Message);
        Assert.Empty(app.Stub.Data.Orders);
    }
}
