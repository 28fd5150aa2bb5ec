/*
 * Prices an order in place. It sums the selected product lines, picks and values Bogof, product
 * and outlet deals and customer loyalty vouchers, then splits product, order, service charge,
 * delivery, discount and payment totals into gross, net and VAT. CalculateOrder is the entry point
 * and takes one of three routes: rebuild totals from the promotions already on the order, run a
 * full calculation with the supplied lists, or run a mutually exclusive route that keeps only the
 * single highest-valued exclusive deal or voucher. Deal selection shares state through the order's
 * product lines, whose SelectedForBogofDeal flag and SelectedOriginalDealIds list record which
 * lines each deal has claimed. Outlet deals must be valued after product discounts because they
 * read ProductTotal. VerifyAmounts, GetSummarizedProducts and GetDiscountString only read an order
 * that has already been calculated.
 */
using Ralsara.Shared.Definitions;
using Ralsara.Shared.Domains.Customer.Dtos;
using Ralsara.Shared.Domains.Order.Dtos;
using Ralsara.Shared.Domains.Outlet.Dtos;
using Ralsara.Shared.Infrastructure.Domains;
using Ralsara.Shared.Utils;
using Ralsara.Shared.Utils.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralsara.Shared.Helpers
{
    public static class OrderHelper
    {
        /// <summary>
        /// Find and select the Mutual Exclusive Deal or Voucher with highest value if valid one exists.
        /// </summary>
        private static bool SelectValidHighestMutuallyExclusivePromotion(
            IOrder order,
            List<DealDto> availableDeals,
            List<CustomerLoyaltyVoucherDto> availableCustomerLoyaltyVouchers)
        {
            // Each candidate is valued against the order as it stands. CalculateOrder first prices
            // the order with empty lists, so outlet candidates see a ProductTotal equal to
            // ProductSubTotal with no other discounts applied.
            var maxSelectedDeal = SelectValidHighestMutuallyExclusiveDeal(
                order,
                availableDeals);

            // Vouchers are compared on their face DiscountValue. No capping against the order
            // total happens at this point.
            var maxCustomerLoyaltyVoucher = SelectValidHighestMutuallyExclusiveCustomerLoyaltyVoucher(availableCustomerLoyaltyVouchers);

            // Returning false makes CalculateOrder fall back to a full calculation with every
            // supplied deal and voucher.
            if (maxSelectedDeal == null && maxCustomerLoyaltyVoucher == null)
            {
                return false;
            }
            else if (maxSelectedDeal != null && maxCustomerLoyaltyVoucher == null)
            {
                order.SelectedDealsAdd(maxSelectedDeal);
                return true;
            }
            else if (maxSelectedDeal == null && maxCustomerLoyaltyVoucher != null)
            {
                order.SelectedCustomerLoyaltyVouchersAdd(maxCustomerLoyaltyVoucher);
                return true;
            }

            // A tie goes to the deal: a 5.00 deal against a 5.00 voucher selects the deal. Only
            // one of the two is ever added to the order.
            if (maxSelectedDeal.Value >= maxCustomerLoyaltyVoucher.DiscountValue)
            {
                order.SelectedDealsAdd(maxSelectedDeal);
            }
            else
            {
                order.SelectedCustomerLoyaltyVouchersAdd(maxCustomerLoyaltyVoucher);
            }
            return true;
        }

        /// <summary>
        /// Called by the method above. Find and select the Mutual Exclusive Deal with highest value if valid one exists.
        /// </summary>
        private static ISelectedDeal SelectValidHighestMutuallyExclusiveDeal(
            IOrder order,
            List<DealDto> availableDeals)
        {
            // get available valid deals that are mutually exclusive.
            var mutuallyExclusiveDeals = availableDeals.Where(q => q.MutuallyExclusive).ToList();

            // work out value of mutually exclusive deals
            var selectedDeals = new List<ISelectedDeal>();

            // Buy X Get Y Free deals (Bogof)
            var bogofDeals = mutuallyExclusiveDeals.Where(q => q.DiscountTypeId == DiscountTypeDefinitions.BOGOF.Id).ToList();
            // Valuing Bogof candidates marks the order's product lines as claimed, including lines
            // for deals that are not chosen in the end. Those marks stay on the lines until the
            // next ResetSelectedDeals.
            var selectedBogofDeals = GetCalculatedBogofDeals(order, bogofDeals);
            selectedDeals.AddRange(selectedBogofDeals);

            // Product Discount deals (Product Voucher)
            var productDeals = mutuallyExclusiveDeals.Where(q => q.DiscountTypeId == DiscountTypeDefinitions.ProductVoucher.Id).ToList();
            // Product candidates produce one entry per matching product line, so a single product
            // deal can appear here several times, each valued on its own line.
            var selectedProductDeals = GetCalculatedProductDeals(order, productDeals);
            selectedDeals.AddRange(selectedProductDeals);

            // Outlet Discount deals (Outlet Voucher)
            var outletDeals = mutuallyExclusiveDeals.Where(q => q.DiscountTypeId == DiscountTypeDefinitions.OutletVoucher.Id).ToList();
            // Outlet candidates are capped against a running remainder that is shared only among
            // the outlet deals in this list.
            var selectedOutletDeals = GetCalculatedOutletDeals(order, outletDeals);
            selectedDeals.AddRange(selectedOutletDeals);

            // select max valued deal
            var selectedValidMutuallyExclusiveDeal = selectedDeals.FirstOrDefault(q => q.Value > 0.0M && q.Value == selectedDeals.Max(p => p.Value));

            return selectedValidMutuallyExclusiveDeal;
        }

        /// <summary>
        /// Called by the method above. Find and select the Mutual Exclusive Loyalty Voucher with highest value if valid one exists.
        /// </summary>
        private static ICustomerLoyaltyVoucher? SelectValidHighestMutuallyExclusiveCustomerLoyaltyVoucher(
            List<CustomerLoyaltyVoucherDto> availableCustomerLoyaltyVouchers)
        {
            // get available valid customer vouchers that are mutually exclusive.
            var mutuallyExclusiveLoyaltyVouchers = availableCustomerLoyaltyVouchers.Where(q => q.MutuallyExclusive).ToList();

            // Same rule as for deals: null when the list is empty or when the best DiscountValue
            // is 0 or less, otherwise the first voucher holding the maximum.
            return mutuallyExclusiveLoyaltyVouchers.FirstOrDefault(q => q.DiscountValue > 0.0M && q.DiscountValue == mutuallyExclusiveLoyaltyVouchers.Max(p => p.DiscountValue));
        }

        /// <summary>
        /// Called from the method "CalculateOrderInternal".
        /// </summary>
        private static List<ISelectedDeal> GetSelectedAndCalculatedBogofDeals(
            IOrder order,
            List<DealDto> availableDeals)
        {
            // Restricts the list to Bogof deals, so the shared calculator below only sees that
            // type. The exclusive route filters its own subset the same way.
            var bogofDeals = availableDeals.Where(q => q.DiscountTypeId == DiscountTypeDefinitions.BOGOF.Id).ToList();
            return GetCalculatedBogofDeals(order, bogofDeals);
        }

        /// <summary>
        /// This is called from both the method above and the method "SelectValidHighestMutuallyExclusiveDeal".
        /// </summary>
        private static List<ISelectedDeal> GetCalculatedBogofDeals(
            IOrder order,
            List<DealDto> bogofDeals)
        {
            var selectedDeals = new List<ISelectedDeal>();

            foreach (var originalDeal in bogofDeals)
            {
                // A deal with no product list can't claim any line, so it is skipped without
                // producing an entry.
                if (originalDeal.ProductIds == null || originalDeal.ProductIds.Count == 0)
                {
                    continue;
                }

                // Each pass of this loop forms one Buy X Get One group, so one deal can yield
                // several selected deals on a large order. The loop ends once fewer than
                // BogofMinNumberOfItems unclaimed matching lines remain.
                var searchForBogof = true;
                while (searchForBogof)
                {
                    // Only lines flagged IsBogof and not yet claimed count here. Lines claimed by
                    // earlier passes, or by earlier deals in the list, drop out, which is what
                    // lets the loop end.
                    var orderSelectedBogofProducts = order.ISelectedProducts.Where(q => q.IsBogof && !q.SelectedForBogofDeal && q.ProductId.HasValue && originalDeal.ProductIds.Contains(q.ProductId.Value)).ToList();
                    if (orderSelectedBogofProducts.Count == 0 || orderSelectedBogofProducts.Count < originalDeal.BogofMinNumberOfItems)
                    {
                        searchForBogof = false;
                        break;
                    }

                    var selectedDeal = SelectedDealDto.FromBogofDeal(originalDeal);
                    ISelectedProduct? cheapestSelectedProduct = null;
                    var orderedBogofProducts = orderSelectedBogofProducts.OrderByDescending(q => q.TotalPrice).ToList();

                    var buyXSelectedProducts = new List<ISelectedProduct>();
                    // Indexing by counter relies on the list holding at least this many entries,
                    // as checked above against the original deal.
                    for (var counter = 0; counter < selectedDeal.BogofMinNumberOfItems; counter++)
                    {
                        var selectedProduct = orderedBogofProducts[counter];

                        selectedDeal.BogofBuyXSelectedProductIds.Add(selectedProduct.Id);
                        selectedProduct.SelectedForBogofDeal = true;
                        // OriginalDealId is read with the null-forgiving operator, so
                        // FromBogofDeal must set it. Recording the id on the line is how later
                        // steps see which deals already touch it.
                        selectedProduct.SelectedOriginalDealIds.Add(selectedDeal.OriginalDealId!.Value);

                        buyXSelectedProducts.Add(selectedProduct);
                    }

                    // Removing the paid lines leaves only candidates for the free item.
                    foreach (var selectedProduct in buyXSelectedProducts)
                    {
                        orderedBogofProducts.Remove(selectedProduct);
                    }

                    cheapestSelectedProduct = orderedBogofProducts.LastOrDefault();
                    if (cheapestSelectedProduct != null)
                    {
                        selectedDeal.BogofGetOneSelectedProductId = cheapestSelectedProduct.Id;
                        cheapestSelectedProduct.SelectedForBogofDeal = true;
                        cheapestSelectedProduct.SelectedOriginalDealIds.Add(selectedDeal.OriginalDealId!.Value);
                    }

                    // Valuing happens after both claims, so the message and Value reflect whether
                    // a free line was found. The group is added to the result even when its Value
                    // ends up 0.
                    VerifyAndCalculateBogofDeal(selectedDeal, cheapestSelectedProduct);
                    selectedDeals.Add(selectedDeal);
                }
            }

            return selectedDeals;
        }

        /// <summary>
        /// Called from the method above.
        /// </summary>
        private static void VerifyAndCalculateBogofDeal(
            ISelectedDeal? selectedDeal,
            ISelectedProduct? cheapestSelectedProduct)
        {
            // When fewer paid lines were recorded than the minimum, the deal is left untouched.
            if (selectedDeal!.BogofBuyXSelectedProductIds.Count >= selectedDeal.BogofMinNumberOfItems)
            {
                // A complete paid set with no free line is a pending offer. It stays on the order
                // at zero value with a prompt to add one more item.
                if (cheapestSelectedProduct == null || selectedDeal.BogofGetOneSelectedProductId == null)
                {
                    selectedDeal.SetInfoMessage("Select one more Bogof product to have one free!");
                    selectedDeal.Value = 0.0M; // no deal to apply yet
                    return;
                }

                // Example: a free line priced 3.00 gives a summary naming that product at 3.00 and
                // a Value of 3.00.
                selectedDeal.SetSummaryMessage($"You have one free {cheapestSelectedProduct.Name} for {cheapestSelectedProduct.TotalPrice.AsPound()}");
                selectedDeal.Value = cheapestSelectedProduct.TotalPrice; // discount = value of cheapest item
            }
        }

        /// <summary>
        /// Called from the method "CalculateOrderInternal".
        /// </summary>
        private static List<ISelectedDeal> GetSelectedAndCalculatedProductDeals(
            IOrder order,
            List<DealDto> availableDeals)
        {
            var productDeals = availableDeals.Where(q => q.DiscountTypeId == DiscountTypeDefinitions.ProductVoucher.Id).ToList();
            return GetCalculatedProductDeals(order, productDeals);
        }

        /// <summary>
        /// This is called from both the method above and the method "SelectValidHighestMutuallyExclusiveDeal".
        /// </summary>
        private static List<ISelectedDeal> GetCalculatedProductDeals(
            IOrder order,
            List<DealDto> productDeals)
        {
            var selectedDeals = new List<ISelectedDeal>();

            foreach (var productDeal in productDeals)
            {
                // A null product list skips the deal, while an empty list simply matches no lines.
                if (productDeal.ProductIds == null)
                {
                    continue;
                }

                // Lines already carrying this deal's id are excluded, so a deal listed twice does
                // not discount a line twice. Ids added by Bogof groups belong to other deals and
                // don't block this one. The list is built before the loop, so ids added inside it
                // don't change which lines are visited.
                var filteredSelectedProducts
                    = order.ISelectedProducts
                        .Where(
                            q => q.ProductId.HasValue
                            && productDeal.ProductIds.Contains(q.ProductId.Value)
                            && !q.SelectedOriginalDealIds.Contains(productDeal.Id)).ToList();

                foreach (var product in filteredSelectedProducts)
                {
                    // The line is marked before valuing, so it counts as taken by this deal even
                    // when the minimum order check gives it zero value.
                    product.SelectedOriginalDealIds.Add(productDeal.Id);

                    var selectedDeal = SelectedDealDto.FromProductDeal(productDeal);
                    // The minimum is compared with ProductSubTotal, the gross sum of all lines
                    // before any discount, which CalculateOrderInternal sets before calling this.
                    if (order.ProductSubTotal < selectedDeal.MinimumOrderValue)
                    {
                        selectedDeal.Value = 0.0M;
                        selectedDeal.SetInfoMessage($"{product.Name} requires minimum order value: {selectedDeal.MinimumOrderValue.AsPound()}");
                    }
                    else
                    {
                        if (selectedDeal.CalculationType.Id == CalculationTypeDefinitions.Fixed.Id)
                        {
                            selectedDeal.Value = selectedDeal.DiscountValue;
                        }
                        else if (selectedDeal.CalculationType.Id == CalculationTypeDefinitions.Percentage.Id)
                        {
                            // A percentage applies to the line's own TotalPrice: a 12.50 line with
                            // DiscountValue 20 gives 2.50.
                            selectedDeal.Value = (product.TotalPrice * selectedDeal.DiscountValue) / 100;
                        }

                        // Capping at the line price keeps each line from going below zero: a fixed
                        // 15.00 on a 12.50 line yields 12.50.
                        if (selectedDeal.Value > product.TotalPrice)
                        {
                            selectedDeal.Value = product.TotalPrice;
                        }

                        selectedDeal.SetSummaryMessage($"{product.Name} applied for: {selectedDeal.Value.AsPound()}");
                    }

                    selectedDeals.Add(selectedDeal);
                }
            }

            return selectedDeals;
        }

        /// <summary>
        /// Called from the method "CalculateOrderInternal".
        /// </summary>
        private static List<ISelectedDeal> GetSelectedAndCalculatedOutletDeals(
            IOrder order,
            List<DealDto> availableDeals)
        {
            var outletDeals = availableDeals.Where(q => q.DiscountTypeId == DiscountTypeDefinitions.OutletVoucher.Id).ToList();
            return GetCalculatedOutletDeals(order, outletDeals);
        }

        /// <summary>
        /// This is called from both the method above and the method "SelectValidHighestMutuallyExclusiveDeal".
        /// </summary>
        private static List<ISelectedDeal> GetCalculatedOutletDeals(
            IOrder order,
            List<DealDto> outletDeals)
        {
            var selectedDeals = new List<ISelectedDeal>();

            // The remainder starts at ProductTotal, which is after Bogof and product discounts. It
            // shrinks with each outlet deal, so their sum never exceeds it.
            var remainingOrderTotal = order.ProductTotal;
            foreach (var outletDeal in outletDeals)
            {
                var selectedDeal = SelectedDealDto.FromOutletDeal(outletDeal);
                // The minimum is checked against ProductTotal rather than the remainder, so
                // earlier outlet deals don't make later ones fail their minimum.
                if (order.ProductTotal < outletDeal.MinimumOrderValue)
                {
                    selectedDeal.Value = 0.0M;
                    selectedDeal.SetInfoMessage($"{selectedDeal.Name} requires minimum order value: {selectedDeal.MinimumOrderValue.AsPound()}");
                }
                else
                {
                    if (selectedDeal.CalculationType.Id == CalculationTypeDefinitions.Fixed.Id)
                    {
                        selectedDeal.Value = selectedDeal.DiscountValue;
                    }
                    else if (selectedDeal.CalculationType.Id == CalculationTypeDefinitions.Percentage.Id)
                    {
                        // A percentage is taken of the full ProductTotal, not of what remains
                        // after earlier outlet deals.
                        selectedDeal.Value = (order.ProductTotal * selectedDeal.DiscountValue) / 100;
                    }

                    // make sure we don't have negative order total
                    if (selectedDeal.Value > remainingOrderTotal)
                    {
                        selectedDeal.Value = remainingOrderTotal;
                    }

                    // Example: with ProductTotal 30, a fixed 20 deal leaves 10. A following 50%
                    // deal computes 15, is capped to 10, and leaves 0.
                    remainingOrderTotal -= selectedDeal.Value;

                    selectedDeal.SetSummaryMessage(selectedDeal.Value.AsPound());
                }

                // Deals that fail the minimum are still added, with Value 0 and an info message.
                selectedDeals.Add(selectedDeal);
            }

            return selectedDeals;
        }

        /// <summary>
        /// Called from the method "CalculateOrderInternal".
        /// </summary>
        private static List<ICustomerLoyaltyVoucher> GetCalculatedCustomerLoyaltyVouchers(
            List<CustomerLoyaltyVoucherDto> customerLoyaltyVouchers)
        {
            // Vouchers need no valuation here. Each gets a summary of its face DiscountValue and
            // is returned as the same object that was passed in; capping happens later in
            // CalculateOrderInternal.
            var selectedVouchers = new List<ICustomerLoyaltyVoucher>();
            foreach (var customerLoyaltyVoucher in customerLoyaltyVouchers)
            {
                customerLoyaltyVoucher.SetSummaryMessage(customerLoyaltyVoucher.DiscountValue.AsPound());

                selectedVouchers.Add(customerLoyaltyVoucher);
            }

            return selectedVouchers;
        }

        /// <summary>
        /// Called from the method "CalculateOrderInternal".
        /// </summary>
        private static void ResetOrderCalculationValues(IOrder order)
        {
            // CalculateOrderInternal accumulates several of these with +=, so they must start at
            // zero on every pass. DeliveryCost, ServiceChargeToCustomer and its type id are not
            // touched, because they are read later as inputs.
            order.ProductSubTotalNet = 0.0M;
            order.ProductSubTotalVat = 0.0M;
            order.ProductSubTotal = 0.0M;

            order.ProductDiscountNet = 0.0M;
            order.ProductDiscountVat = 0.0M;
            order.ProductDiscount = 0.0M;

            order.ProductTotalNet = 0.0M;
            order.ProductTotalVat = 0.0M;
            order.ProductTotal = 0.0M;

            order.OrderDiscountNet = 0.0M;
            order.OrderDiscountVat = 0.0M;
            order.OrderDiscount = 0.0M;

            order.OrderTotalNet = 0.0M;
            order.OrderTotalVat = 0.0M;
            order.OrderTotal = 0.0M;

            order.ServiceChargeNet = 0.0M;
            order.ServiceChargeVat = 0.0M;
            order.ServiceCharge = 0.0M;

            order.DeliveryCostNet = 0.0M;
            order.DeliveryCostVat = 0.0M;

            order.DeliveryDiscountNet = 0.0M;
            order.DeliveryDiscountVat = 0.0M;
            order.DeliveryDiscount = 0.0M;

            order.DiscountTotalNet = 0.0M;
            order.DiscountTotalVat = 0.0M;
            order.DiscountTotal = 0.0M;

            order.PaymentTotalNet = 0.0M;
            order.PaymentTotalVat = 0.0M;
            order.PaymentTotal = 0.0M;
        }

        /// <summary>
        /// Called from the method "CalculateOrderInternal".
        /// </summary>
        private static void ResetSelectedDeals(IOrder order)
        {
            if (order == null)
            {
                return;
            }

            // Clears every claim a previous pass left on the product lines, so Bogof grouping and
            // product deal filtering start fresh. Without this, claimed lines would drop out of
            // every later calculation.
            foreach (var selectedProduct in order.ISelectedProducts)
            {
                selectedProduct.SelectedOriginalDealIds = new List<Guid>();
                selectedProduct.SelectedForBogofDeal = false;
            }

            // After clearing, only the deals computed in the current pass end up on the order.
            order.SelectedDealsClear();
        }

        /// <summary>
        /// Called from the method "CalculateOrderInternal".
        /// </summary>
        private static void ResetSelectedCustomerLoyaltyVouchers(IOrder order)
        {
            if (order == null)
            {
                return;
            }

            order.SelectedCustomerLoyaltyVouchersClear();
        }

        /// <summary>
        /// Calculate and recalculate order. This is the main method called by both internal and external applications.
        /// </summary>
        public static void CalculateOrder(
            IOrder order,
            List<DealDto>? availableDeals = null,
            List<CustomerLoyaltyVoucherDto>? availableCustomerLoyaltyVouchers = null)
        {
            // A null order is left alone and nothing is calculated.
            if (order == null)
            {
                return;
            }

            if (availableDeals == null && availableCustomerLoyaltyVouchers == null)
            {
                // With neither list given, nothing is reset. Totals are rebuilt from the deals and
                // vouchers already on the order, using their stored values.
                CalculateOrderInternal(order);
            }
            else if (
                (availableDeals?.Any(q => q.MutuallyExclusive) ?? false) ||
                (availableCustomerLoyaltyVouchers?.Any(q => q.MutuallyExclusive) ?? false))
            {
                // This first pass with empty lists clears every earlier deal, voucher and product
                // claim. It also sets ProductSubTotal and ProductTotal with no discounts, which
                // the exclusive valuation then reads.
                CalculateOrderInternal(
                    order,
                    new List<DealDto>(),
                    new List<CustomerLoyaltyVoucherDto>());

                // select Mutual Exclusive deal or voucher with highest value
                var somethingSelected = SelectValidHighestMutuallyExclusivePromotion(
                    order,
                    availableDeals ?? new List<DealDto>(),
                    availableCustomerLoyaltyVouchers ?? new List<CustomerLoyaltyVoucherDto>());

                if (somethingSelected)
                {
                    // A pass with null lists keeps the chosen exclusive promotion as the only
                    // selection and rebuilds totals around it, so nothing else is combined with
                    // it.
                    CalculateOrderInternal(order);
                }
                else
                {
                    // No exclusive candidate was worth anything, so every supplied deal and
                    // voucher, exclusive ones included, is calculated normally.
                    CalculateOrderInternal(
                        order,
                        availableDeals,
                        availableCustomerLoyaltyVouchers);
                }
            }
            else
            {
                // Only non-exclusive promotions were supplied, so this is a normal full pass.
                CalculateOrderInternal(
                    order,
                    availableDeals,
                    availableCustomerLoyaltyVouchers);
            }
        }

        /// <summary>
        /// Called from the method above.
        /// </summary>
        private static void CalculateOrderInternal(
            IOrder order,
            List<DealDto>? availableDeals = null,
            List<CustomerLoyaltyVoucherDto>? availableCustomerLoyaltyVouchers = null)
        {
            ResetOrderCalculationValues(order);

            // Passing null keeps the current selections on the order, and the later stages sum
            // those. Passing a list, even an empty one, discards them first.
            if (availableDeals != null)
            {
                ResetSelectedDeals(order);
            }

            if (availableCustomerLoyaltyVouchers != null)
            {
                ResetSelectedCustomerLoyaltyVouchers(order);
            }

            //---------------------- Products ----------------------

            // // Stage 1: Top level
            foreach (var selectedProduct in order.ISelectedProducts)
            {
                // ProductSubTotal is the gross, VAT-inclusive sum of every line's TotalPrice.
                order.ProductSubTotal += selectedProduct.TotalPrice;
            }

            // With generalVat at 0.2, a gross 12.00 splits into 10.00 net and 2.00 VAT.
            order.ProductSubTotalNet = GetNet(order.ProductSubTotal, generalVat);
            order.ProductSubTotalVat = GetVat(order.ProductSubTotal, generalVat);

            // Deals can be recalculated after products are changed. I.e. Bogof discounts, Product Deals.
            if (availableDeals != null)
            {
                // // Stage 2: Bogof Deals
                var selectedBogofDeals = GetSelectedAndCalculatedBogofDeals(order, availableDeals);
                order.SelectedDealsAddRange(selectedBogofDeals);

                // // Stage 2: Product Deals (Product Vouchers - not Outlet Vouchers)
                var productDeals = GetSelectedAndCalculatedProductDeals(order, availableDeals);
                order.SelectedDealsAddRange(productDeals);
            }

            // Stage 3: calculate Product Discounts: Bogof Deals & Product Deals
            var productDiscounts = order.ISelectedDeals.Where(q =>
                q.DiscountTypeId == DiscountTypeDefinitions.BOGOF.Id ||
                q.DiscountTypeId == DiscountTypeDefinitions.ProductVoucher.Id).ToList();

            // Sums every Bogof and product deal on the order, including ones kept from an earlier
            // pass when availableDeals is null. Zero-valued pending deals add nothing.
            foreach (var productDeal in productDiscounts)
            {
                order.ProductDiscount += productDeal.Value;
            }

            order.ProductDiscountNet = GetNet(order.ProductDiscount, generalVat);
            order.ProductDiscountVat = GetVat(order.ProductDiscount, generalVat);

            order.ProductTotal = order.ProductSubTotal - order.ProductDiscount;
            // Net and VAT are subtracted separately. Because GetNet and GetVat are linear, this
            // matches splitting ProductTotal directly, apart from decimal rounding.
            order.ProductTotalNet = order.ProductSubTotalNet - order.ProductDiscountNet;
            order.ProductTotalVat = order.ProductSubTotalVat - order.ProductDiscountVat;

            //---------------------- After Products ----------------------

            // // Stage 2: Order Deals (Outlet Vouchers)
            if (availableDeals != null)
            {
                // Outlet deals must come after ProductTotal is set, because both their minimum
                // check and their values read it.
                var orderDeals = GetSelectedAndCalculatedOutletDeals(order, availableDeals);
                order.SelectedDealsAddRange(orderDeals);
            }

            // // Stage 3: calculate Order Discounts: Outlet Deals
            foreach (var orderDeal in order.ISelectedDeals.Where(q => q.DiscountTypeId == DiscountTypeDefinitions.OutletVoucher.Id))
            {
                // OrderDiscount starts at 0 from the reset, so after this loop it holds the sum of
                // the outlet deals.
                order.OrderDiscount += orderDeal.Value;
            }

            // // Stage 2: Customer Loyalty Vouchers
            if (availableCustomerLoyaltyVouchers != null)
            {
                var selectedCustomerLoyaltyVouchers = GetCalculatedCustomerLoyaltyVouchers(availableCustomerLoyaltyVouchers);
                // In the loop below, each voucher adds at most what is left of ProductTotal after
                // earlier order discounts. Example: ProductTotal 30, outlet discount 25 and a 10
                // voucher add min(10, 5) = 5, making OrderDiscount 30 and OrderTotal 0.
                order.SelectedCustomerLoyaltyVouchersAddRange(selectedCustomerLoyaltyVouchers.ToList());
            }

            // // Stage 3: calculate Order Discounts: Loyalty Vouchers
            foreach (var selectedCustomerLoyaltyVoucher in order.ISelectedCustomerLoyaltyVouchers)
            {
                // make sure we don't have negative order total
                order.OrderDiscount += Math.Min(selectedCustomerLoyaltyVoucher.DiscountValue, order.ProductTotal - order.OrderDiscount);
            }

            // // Stage 4: Finalise
            order.OrderDiscountNet = GetNet(order.OrderDiscount, generalVat);
            order.OrderDiscountVat = GetVat(order.OrderDiscount, generalVat);

            order.OrderTotal = order.ProductTotal - order.OrderDiscount;
            order.OrderTotalNet = order.ProductTotalNet - order.OrderDiscountNet;
            order.OrderTotalVat = order.ProductTotalVat - order.OrderDiscountVat;

            // Service Charge
            if (order.ServiceChargeToCustomerTypeId == CalculationTypeDefinitions.Fixed.Id)
            {
                // A fixed charge is the configured amount, used as is.
                order.ServiceCharge = order.ServiceChargeToCustomer;
            }
            else if (order.ServiceChargeToCustomerTypeId == CalculationTypeDefinitions.Percentage.Id)
            {
                // A percentage applies to OrderTotal, after all product and order discounts:
                // OrderTotal 40.00 with ServiceChargeToCustomer 10 gives 4.00. Any other type id
                // leaves ServiceCharge at 0 from the reset.
                order.ServiceCharge = (order.OrderTotal * order.ServiceChargeToCustomer) / 100;
            }

            order.ServiceChargeNet = GetNet(order.ServiceCharge, generalVat);
            order.ServiceChargeVat = GetVat(order.ServiceCharge, generalVat);

            // No Delivery discounts as yet
            order.DeliveryCostNet = GetNet(order.DeliveryCost, generalVat);
            // DeliveryCost is an input kept across passes; only its net and VAT split are derived
            // here.
            order.DeliveryCostVat = GetVat(order.DeliveryCost, generalVat);

            order.DeliveryDiscount = 0.0M; // for the future usage. no delivery discount as yet.
            order.DeliveryDiscountNet = GetNet(order.DeliveryDiscount, generalVat); // for the future usage. no delivery discount as yet.
            order.DeliveryDiscountVat = GetVat(order.DeliveryDiscount, generalVat); // for the future usage. no delivery discount as yet.

            // DiscountTotal gathers the product, order and delivery discount levels.
            order.DiscountTotal = order.ProductDiscount + order.OrderDiscount + order.DeliveryDiscount;
            order.DiscountTotalNet = order.ProductDiscountNet + order.OrderDiscountNet + order.DeliveryDiscountNet;
            order.DiscountTotalVat = order.ProductDiscountVat + order.OrderDiscountVat + order.DeliveryDiscountVat;

            // Example: OrderTotal 40.00, ServiceCharge 4.00 and DeliveryCost 2.50, with no
            // delivery discount, give a PaymentTotal of 46.50.
            order.PaymentTotal = order.OrderTotal + order.ServiceCharge + order.DeliveryCost - order.DeliveryDiscount;
            order.PaymentTotalNet = order.OrderTotalNet + order.ServiceChargeNet + order.DeliveryCostNet - order.DeliveryDiscountNet;
            order.PaymentTotalVat = order.OrderTotalVat + order.ServiceChargeVat + order.DeliveryCostVat - order.DeliveryDiscountVat;
        }

        /// <summary>
        /// Checks the stored figures without recalculating, so the result reflects the last
        /// CalculateOrder call. Checks run in a fixed order, and the first negative field found
        /// decides the failure message; if none is negative the result is Ok.
        /// </summary>
        public static Result VerifyAmounts(
            IOrder order)
        {
            if (order.ProductSubTotal < 0.0M)
            {
                return Result.Fail("Product SubTotal can't be negative value!");
            }

            if (order.ProductDiscount < 0.0M)
            {
                return Result.Fail("Product Discounts can't be negative value!");
            }

            if (order.ProductTotal < 0.0M)
            {
                return Result.Fail("Product Total can't be negative value!");
            }

            if (order.OrderDiscount < 0.0M)
            {
                return Result.Fail("Order Discount can't be negative value!");
            }

            if (order.OrderTotal < 0.0M)
            {
                return Result.Fail("Order Total can't be negative value!");
            }

            if (order.ServiceCharge < 0.0M)
            {
                return Result.Fail("Service Charge can't be negative value!");
            }

            if (order.DeliveryCost < 0.0M)
            {
                return Result.Fail("Delivery Cost can't be negative value!");
            }

            if (order.DeliveryDiscount < 0.0M)
            {
                return Result.Fail("Delivery Discount can't be negative value!");
            }

            if (order.DiscountTotal < 0.0M)
            {
                return Result.Fail("Total Discount can't be negative value!");
            }

            if (order.PaymentTotal < 0.0M)
            {
                return Result.Fail("Payment Total can't be negative value!");
            }

            return Result.Ok();
        }

        /// <summary>
        /// A single rate applied to every amount, each of which is treated as VAT-inclusive.
        /// </summary>
        private static readonly decimal generalVat = 0.2M;

        /// <summary>
        /// Extracts the net part of a VAT-inclusive amount: 12.00 / 1.2 = 10.00.
        /// </summary>
        private static decimal GetNet(decimal value, decimal vat)
        {
            return value / (1.0M + vat);
        }

        /// <summary>
        /// Gives the VAT part of a VAT-inclusive amount, so GetNet plus GetVat returns the input:
        /// 12.00 * 0.2 / 1.2 = 2.00.
        /// </summary>
        private static decimal GetVat(decimal value, decimal vat)
        {
            return (value * vat) / (1.0M + vat);
        }

        /// <summary>
        /// Lines with no options and no note are grouped by ProductId and Name into one key with a
        /// count. Each line with options or a note keeps its own entry at count 1. A null order
        /// gives an empty dictionary.
        /// </summary>
        public static Dictionary<SelectedProductDto, int> GetSummarizedProducts(
            OrderDto order)
        {
            var summarizedProducts = new Dictionary<SelectedProductDto, int>();
            if (order == null)
            {
                return summarizedProducts;
            }

            foreach (var product in order.SelectedProducts)
            {
                // when options exist skip product summarization
                // when note exists for options skip product summarization
                if (product.SelectedOptions.Count == 0 &&
                    string.IsNullOrWhiteSpace(product.Note))
                {
                    // The first plain line seen for a product becomes the key, so its other
                    // properties, such as TotalPrice, stand for the whole group.
                    var currentSummarizedProductKey = summarizedProducts.Keys.FirstOrDefault(q =>
                    q.SelectedOptions.Count == 0 && string.IsNullOrWhiteSpace(q.Note) &&
                    q.ProductId == product.ProductId &&
                        q.Name == product.Name);

                    if (currentSummarizedProductKey == null)
                    {
                        summarizedProducts.Add(product, 1);
                        continue;
                    }

                    summarizedProducts[currentSummarizedProductKey] += 1;
                    continue;
                }

                summarizedProducts.Add(product, 1);
            }

            // Rebuilds the dictionary from entries sorted by option count, so plain lines come
            // first. OrderBy is stable, so entries with equal counts keep their original order.
            summarizedProducts = summarizedProducts.OrderBy(q => q.Key.SelectedOptions.Count).ToDictionary();
            return summarizedProducts;
        }

        /// <summary>
        /// Returns name and amount pairs in a fixed order: Bogof deals, product deals, outlet
        /// deals, then loyalty vouchers. Deals with Value 0, such as a pending Bogof group, are
        /// included, and vouchers show the DiscountValue stored on them.
        /// </summary>
        public static List<(string, decimal)> GetDiscountString(OrderDto order)
        {
            var result = new List<(string, decimal)>();

            var selectedBogofDeals = order.SelectedDeals.Where(q => q.DiscountTypeId == DiscountTypeDefinitions.BOGOF.Id).ToList();
            foreach (var selectedBogofDeal in selectedBogofDeals)
            {
                result.Add((selectedBogofDeal.Name, selectedBogofDeal.Value));
            }

            var productDeals = order.SelectedDeals.Where(q => q.DiscountTypeId == DiscountTypeDefinitions.ProductVoucher.Id).ToList();
            foreach (var productDeal in productDeals)
            {
                result.Add((productDeal.Name, productDeal.Value));
            }

            var outletDeals = order.SelectedDeals.Where(q => q.DiscountTypeId == DiscountTypeDefinitions.OutletVoucher.Id).ToList();
            foreach (var outletDeal in outletDeals)
            {
                result.Add((outletDeal.Name, outletDeal.Value));
            }

            foreach (var loyaltyVoucher in order.SelectedCustomerLoyaltyVouchers)
            {
                result.Add((loyaltyVoucher.Name, loyaltyVoucher.DiscountValue));
            }

            return result;
        }
    }
}
