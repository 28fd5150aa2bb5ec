/*
 * Calls the shared order helpers directly, with no rendering and no API, to fix the arithmetic
 * behind subtotals, deals, vouchers, service charges, amount checks, basket grouping, opening
 * hours and payment type rules. Small builders make products with priced options and their own
 * totals already set, wrap them in an order, and make deals of a given discount type. Each test
 * then runs OrderHelper.CalculateOrder with lists of deals and loyalty vouchers and reads the
 * totals it leaves on the order. The expected numbers are worked out in the comments beside them.
 */
using Ralsara.Shared.Definitions;
using Ralsara.Shared.Domains.Customer.Dtos;
using Ralsara.Shared.Domains.Order.Dtos;
using Ralsara.Shared.Domains.Outlet.Dtos;
using Ralsara.Shared.Helpers;

namespace Ralsara.Tests;

/// <summary>The order maths the basket, the checkout and the stand-in's order create rest on.</summary>
public class OrderMathsTests
{
    /// <summary>
    /// Every product gets a fresh Id and ProductId, so two products only count as the same product
    /// when a test sets their ProductId equal; each option tuple becomes one option with that price
    /// and quantity.
    /// </summary>
    private static SelectedProductDto Product(decimal basePrice, int quantity = 1, params (decimal Price, int Quantity)[] options)
    {
        var product = new SelectedProductDto
        {
            Id = Guid.NewGuid(), Name = "Product " + basePrice, BasePrice = basePrice, Quantity = quantity, ProductId = Guid.NewGuid(),
            SelectedOriginalDealIds = [],
            SelectedOptions = options.Select(o => new SelectedOptionDto { Id = Guid.NewGuid(), Name = "Option", Price = o.Price, Quantity = o.Quantity }).ToList(),
        };
        // The product's own total is set here, before CalculateOrder runs; for Product(1.50m, 2)
        // the test expects 2 x 1.50 = 3.00.
        product.SetTotalPrice();
        return product;
    }

    /// <summary>
    /// Only the product list is filled; charges, delivery cost and totals keep their defaults
    /// unless a test sets them.
    /// </summary>
    private static OrderDto Order(params SelectedProductDto[] products) => new() { SelectedProducts = products.ToList() };

    /// <summary>
    /// The deal takes its name and type id from the discount type, and its ProductIds starts empty,
    /// to be filled by the buy-one-get-one test.
    /// </summary>
    private static DealDto Deal(DiscountTypeDto type, decimal value, int calculationTypeId, decimal minimumOrderValue) => new()
    {
        Id = Guid.NewGuid(), Name = type.Name, DiscountTypeId = type.Id, DiscountValue = value, CalculationTypeId = calculationTypeId,
        MinimumOrderValue = minimumOrderValue, ProductIds = [],
    };

    [Fact]
    public void Products_with_options_and_quantities_add_up_to_the_payment_total()
    {
        // 8.00 + 0.80 + 2 x 0.60 = 10.00, and 2 x 1.50 = 3.00
        var order = Order(Product(8.00m, 1, (0.80m, 1), (0.60m, 2)), Product(1.50m, 2));

        // Empty deal and voucher lists mean no discount and no charges, so subtotal, product total
        // and payment total all match.
        OrderHelper.CalculateOrder(order, [], []);

        Assert.Equal(13.00m, order.ProductSubTotal);
        Assert.Equal(13.00m, order.ProductTotal);
        Assert.Equal(13.00m, order.PaymentTotal);
    }

    [Fact]
    public void Outlet_voucher_below_its_minimum_order_value_gives_no_discount()
    {
        // A 10% outlet voucher with a minimum order value of 20, against a 15.00 order.
        var voucher = Deal(DiscountTypeDefinitions.OutletVoucher, 10, CalculationTypeDefinitions.Percentage.Id, 20);
        var below = Order(Product(15.00m));

        OrderHelper.CalculateOrder(below, [voucher], []);

        Assert.Equal(0m, below.OrderDiscount);
        // The voucher stays in SelectedDeals and carries the reason as its info message instead of
        // being dropped.
        Assert.Contains("requires minimum order value", below.SelectedDeals.Single().InfoMessage);
    }

    [Fact]
    public void Loyalty_voucher_service_charge_and_delivery_cost_make_the_payment_total()
    {
        var loyalty = new CustomerLoyaltyVoucherDto { Id = Guid.NewGuid(), Name = "Loyalty", DiscountValue = 3.00m, FriendlyCode = "LOYAL3" };
        var fixedCharge = Order(Product(20.00m));
        fixedCharge.ServiceChargeToCustomer = 0.50m;
        // With the Fixed calculation type the 0.50 is added as an amount; with Percentage the 5
        // below is read as 5 percent.
        fixedCharge.ServiceChargeToCustomerTypeId = CalculationTypeDefinitions.Fixed.Id;
        fixedCharge.DeliveryCost = 1.50m;
        var percentCharge = Order(Product(20.00m));
        percentCharge.ServiceChargeToCustomer = 5;
        percentCharge.ServiceChargeToCustomerTypeId = CalculationTypeDefinitions.Percentage.Id;

        OrderHelper.CalculateOrder(fixedCharge, [], [loyalty]);
        OrderHelper.CalculateOrder(percentCharge, [], [loyalty]);

        // (20.00 - 3.00) + 0.50 + 1.50, and (20.00 - 3.00) + 5% of 17.00
        Assert.Equal(17.00m, fixedCharge.OrderTotal);
        Assert.Equal(19.00m, fixedCharge.PaymentTotal);
        // 5% of 17.00 = 0.85 shows the percentage applies to the total after the voucher; on 20.00
        // it would be 1.00.
        Assert.Equal(0.85m, percentCharge.ServiceCharge);
        Assert.Equal(17.85m, percentCharge.PaymentTotal);
    }

    [Fact]
    public void Loyalty_voucher_above_the_product_total_leaves_a_zero_total_and_VerifyAmounts_refuses_a_total_below_zero()
    {
        var order = Order(Product(2.00m));
        // A 3.00 voucher on a 2.00 order must be capped at 2.00, leaving nothing to pay.
        OrderHelper.CalculateOrder(order, [], [new CustomerLoyaltyVoucherDto { Id = Guid.NewGuid(), DiscountValue = 3.00m }]);

        Assert.Equal(2.00m, order.OrderDiscount);
        Assert.Equal(0m, order.PaymentTotal);
        Assert.True(OrderHelper.VerifyAmounts(order).IsSuccess());

        // OrderTotal is set directly, without CalculateOrder, to give VerifyAmounts a total below
        // zero.
        order.OrderTotal = -1.00m;
        var result = OrderHelper.VerifyAmounts(order);
        Assert.False(result.IsSuccess());
        Assert.Equal("Order Total can't be negative value!", result.Message);
    }

    [Fact]
    public void Each_bogof_deal_frees_only_products_from_its_own_list()
    {
        // Two pizzas and two drinks, every one of them flagged as buy-one-get-one.
        SelectedProductDto[] pizzas = [Product(9.50m), Product(8.00m)], drinks = [Product(1.50m), Product(1.50m)];
        foreach (var product in pizzas.Concat(drinks)) { product.IsBogof = true; }
        // Both deals are buy-one-get-one with value 0 and no minimum order; each receives its own
        // product list below.
        var pizzaDeal = Deal(DiscountTypeDefinitions.BOGOF, 0, CalculationTypeDefinitions.Fixed.Id, 0);
        var drinkDeal = Deal(DiscountTypeDefinitions.BOGOF, 0, CalculationTypeDefinitions.Fixed.Id, 0);
        (pizzaDeal.BogofMinNumberOfItems, pizzaDeal.ProductIds) = (1, pizzas.Select(q => q.ProductId!.Value).ToList());
        (drinkDeal.BogofMinNumberOfItems, drinkDeal.ProductIds) = (1, drinks.Select(q => q.ProductId!.Value).ToList());
        // All four products go into one order, so the deals must split them by their own lists.
        var order = Order([.. pizzas, .. drinks]);

        OrderHelper.CalculateOrder(order, [pizzaDeal, drinkDeal], []);

        Assert.Equal(9.50m, order.ProductDiscount); // the 8.00 pizza and a 1.50 drink
    }

    [Fact]
    public void Basket_summary_counts_the_same_plain_product_together_apart_from_one_with_options()
    {
        var withOption = Product(8.00m, 1, (0.80m, 1));
        var plain = Product(8.00m);
        var plainAgain = Product(8.00m);
        // All three share one ProductId, so only the options tell them apart.
        plain.ProductId = plainAgain.ProductId = withOption.ProductId;

        var summary = OrderHelper.GetSummarizedProducts(Order(withOption, plain, plainAgain));

        // The summary is keyed by product instance: the optioned product stands alone, and
        // plainAgain is counted under plain.
        Assert.Equal(1, summary[withOption]);
        Assert.Equal(2, summary[plain]);
    }

    [Fact]
    public void Opening_hours_past_midnight_are_active_until_they_close_the_next_day()
    {
        // Friday 22:00 for six hours, to Saturday 04:00
        List<OutletOpenTimeDto> hours = [new() { Day = DayOfWeek.Friday, OpeningHour = 22, OpenForMinutes = 360 }];

        // 23:30 on Friday falls after the 22:00 opening.
        Assert.NotNull(OutletOpenTimeHelper.GetActive(hours, new TimeSpan(23, 30, 0), DayOfWeek.Friday));
        // 22:00 plus 360 minutes closes at 04:00 Saturday, so 03:00 Saturday is still inside the
        // Friday entry.
        Assert.NotNull(OutletOpenTimeHelper.GetActive(hours, new TimeSpan(3, 0, 0), DayOfWeek.Saturday));
        // 05:00 Saturday is past the 04:00 close.
        Assert.Null(OutletOpenTimeHelper.GetActive(hours, new TimeSpan(5, 0, 0), DayOfWeek.Saturday));
        // 21:00 Friday is before the 22:00 opening.
        Assert.Null(OutletOpenTimeHelper.GetActive(hours, new TimeSpan(21, 0, 0), DayOfWeek.Friday));
    }

    [Fact]
    public void Payment_type_can_be_used_only_where_the_outlet_and_the_customer_allow_it()
    {
        var cash = PaymentTypeDefinitions.Cash;
        var card = PaymentTypeDefinitions.Stripe;

        // Cash is refused when the outlet does not accept cash.
        Assert.False(PaymentTypeDefinitions.CanBeUsed(cash, acceptCash: false, acceptCard: true, hasLiu: true, allowGuestCashCheckout: true, stripeClientKey: "pk"));
        // Cash is also refused when hasLiu is false and guest cash checkout is off.
        Assert.False(PaymentTypeDefinitions.CanBeUsed(cash, acceptCash: true, acceptCard: true, hasLiu: false, allowGuestCashCheckout: false, stripeClientKey: "pk"));
        // hasLiu set to true allows cash even with guest cash checkout off.
        Assert.True(PaymentTypeDefinitions.CanBeUsed(cash, acceptCash: true, acceptCard: true, hasLiu: true, allowGuestCashCheckout: false, stripeClientKey: "pk"));
        // Card needs neither hasLiu nor guest checkout, only card acceptance and a client key.
        Assert.True(PaymentTypeDefinitions.CanBeUsed(card, acceptCash: false, acceptCard: true, hasLiu: false, allowGuestCashCheckout: false, stripeClientKey: "pk"));
        Assert.False(PaymentTypeDefinitions.CanBeUsed(card, acceptCash: true, acceptCard: false, hasLiu: true, allowGuestCashCheckout: true, stripeClientKey: "pk"));
        // An empty Stripe client key refuses card even though every other flag allows it.
        Assert.False(PaymentTypeDefinitions.CanBeUsed(card, acceptCash: true, acceptCard: true, hasLiu: true, allowGuestCashCheckout: true, stripeClientKey: ""));
    }
}
