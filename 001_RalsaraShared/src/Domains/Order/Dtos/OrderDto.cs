using Ralsara.Shared.Definitions;
using Ralsara.Shared.Domains.Customer.Dtos;
using Ralsara.Shared.Domains.Outlet.Dtos;
using Ralsara.Shared.Infrastructure.Domains;
using System.Text.Json.Serialization;

namespace Ralsara.Shared.Domains.Order.Dtos;

/// <summary>
/// Totals are stored as set. Apart from TotalDiscount, nothing in this class derives them from the
/// selected items.
/// </summary>
public class OrderDto : IOrder
{
    public Guid Id { get; set; }
    public DateTimeOffset CreatedAt { get; set; }
    public Guid OutletId { get; set; }
    public string OrderNumber { get; set; }
    public List<SelectedProductDto> SelectedProducts { get; set; } = new List<SelectedProductDto>();
    public List<SelectedDealDto> SelectedDeals { get; set; } = new List<SelectedDealDto>();
    public List<CustomerLoyaltyVoucherDto> SelectedCustomerLoyaltyVouchers { get; set; } = new List<CustomerLoyaltyVoucherDto>();
    public OrderTypeDto OrderType { get; set; }
    public PaymentTypeDto PaymentType { get; set; }
    public OrderStatusDto OrderStatus { get; set; }
    public decimal ServiceChargeToCustomer { get; set; }
    public int ServiceChargeToCustomerTypeId { get; set; }
    public string OrderByFirstName { get; set; }
    public string OrderByLastName { get; set; }
    /// <summary>
    /// A null name becomes empty in the concatenation, so a missing last name leaves a trailing
    /// space.
    /// </summary>
    public string FullName => OrderByFirstName + " " + OrderByLastName;
    public string OrderByEmail { get; set; }
    public string OrderByPhone { get; set; }
    public string DeliveryAddressLine1 { get; set; }
    public string DeliveryAddressLine2 { get; set; }
    public string DeliveryAddressCity { get; set; }
    public string DeliveryAddressPostcode { get; set; }
    public decimal ProductSubTotal { get; set; }
    public decimal ProductSubTotalNet { get; set; }
    public decimal ProductSubTotalVat { get; set; }
    public decimal ProductDiscount { get; set; }
    public decimal ProductDiscountNet { get; set; }
    public decimal ProductDiscountVat { get; set; }
    public decimal ProductTotal { get; set; }
    public decimal ProductTotalNet { get; set; }
    public decimal ProductTotalVat { get; set; }
    public decimal OrderDiscount { get; set; }
    public decimal OrderDiscountNet { get; set; }
    public decimal OrderDiscountVat { get; set; }
    public decimal OrderTotal { get; set; }
    public decimal OrderTotalNet { get; set; }
    public decimal OrderTotalVat { get; set; }
    public decimal ServiceCharge { get; set; }
    public decimal ServiceChargeNet { get; set; }
    public decimal ServiceChargeVat { get; set; }
    public decimal DeliveryCost { get; set; }
    public decimal DeliveryCostNet { get; set; }
    public decimal DeliveryCostVat { get; set; }
    public decimal DeliveryDiscount { get; set; }
    public decimal DeliveryDiscountNet { get; set; }
    public decimal DeliveryDiscountVat { get; set; }
    public decimal DiscountTotal { get; set; }
    public decimal DiscountTotalNet { get; set; }
    public decimal DiscountTotalVat { get; set; }
    public decimal PaymentTotal { get; set; }
    public decimal PaymentTotalNet { get; set; }
    public decimal PaymentTotalVat { get; set; }
    public string StripeConnectedAccountId { get; set; }
    public string StripePaymentIntentId { get; set; }
    public DateTimeOffset ExpectedAt { get; set; }

    /// <summary>
    /// Builds a new list on every read, so adding to it does not change SelectedProducts. It is
    /// null when SelectedProducts is null.
    /// </summary>
    [JsonIgnore]
    public List<ISelectedProduct> ISelectedProducts => SelectedProducts?.Cast<ISelectedProduct>().ToList();
    /// <summary>
    /// Throws when SelectedProducts is null, whereas the deal add methods skip the add.
    /// </summary>
    public void SelectedProductsAdd(SelectedProductDto product) => SelectedProducts.Add(product);
    public void SelectedProductsRemove(SelectedProductDto product) => SelectedProducts.Remove(product);

    [JsonIgnore]
    public List<ISelectedDeal> ISelectedDeals => this.SelectedDeals?.Cast<ISelectedDeal>().ToList();
    /// <summary>
    /// A null item, or one that is not a SelectedDealDto, is dropped silently. Everything is
    /// dropped while SelectedDeals is null.
    /// </summary>
    public void SelectedDealsAdd(ISelectedDeal iSelectedDeal) { if (iSelectedDeal == null) return; if (iSelectedDeal is SelectedDealDto selectedDeal) SelectedDeals?.Add(selectedDeal); }
    public void SelectedDealsAddRange(List<ISelectedDeal> iSelectedDeals)
    {
        if (iSelectedDeals == null || iSelectedDeals.Count == 0)
            return;

        foreach (var iSelectedDeal in iSelectedDeals)
            if (iSelectedDeal is SelectedDealDto selectedDeal)
                SelectedDeals?.Add(selectedDeal);
    }
    /// <summary>
    /// Always leaves SelectedDeals as an empty, non-null list.
    /// </summary>
    public void SelectedDealsClear() { if (SelectedDeals == null) SelectedDeals = new List<SelectedDealDto>(); else SelectedDeals.Clear(); }

    public List<ICustomerLoyaltyVoucher> ISelectedCustomerLoyaltyVouchers => this.SelectedCustomerLoyaltyVouchers?.Cast<ICustomerLoyaltyVoucher>().ToList();
    /// <summary>
    /// Unlike the deal methods, this throws when SelectedCustomerLoyaltyVouchers is null. Vouchers
    /// of other types are ignored.
    /// </summary>
    public void SelectedCustomerLoyaltyVouchersAdd(ICustomerLoyaltyVoucher iCustomerLoyaltyVoucher) { if (iCustomerLoyaltyVoucher == null) return; if (iCustomerLoyaltyVoucher is CustomerLoyaltyVoucherDto customerLoyaltyVoucher) this.SelectedCustomerLoyaltyVouchers.Add(customerLoyaltyVoucher); }
    public void SelectedCustomerLoyaltyVouchersAddRange(List<ICustomerLoyaltyVoucher> iCustomerLoyaltyVouchers)
    {
        if (iCustomerLoyaltyVouchers == null || iCustomerLoyaltyVouchers.Count == 0)
            return;

        foreach (var iCustomerLoyaltyVoucher in iCustomerLoyaltyVouchers)
            if (iCustomerLoyaltyVoucher is CustomerLoyaltyVoucherDto customerLoyaltyVoucher)
                this.SelectedCustomerLoyaltyVouchers.Add(customerLoyaltyVoucher);
    }
    /// <summary>
    /// Always leaves an empty, non-null voucher list.
    /// </summary>
    public void SelectedCustomerLoyaltyVouchersClear() { if (SelectedCustomerLoyaltyVouchers == null) SelectedCustomerLoyaltyVouchers = new List<CustomerLoyaltyVoucherDto>(); else SelectedCustomerLoyaltyVouchers.Clear(); }

    [JsonIgnore]
    public bool HasSelectedBogofOrProductDeals => SelectedDeals.Count(q => q.DiscountTypeId == DiscountTypeDefinitions.BOGOF.Id || q.DiscountTypeId == DiscountTypeDefinitions.ProductVoucher.Id) > 0;
    [JsonIgnore]
    public bool HasSelectedOutletDeals => SelectedDeals.Count(q => q.DiscountTypeId == DiscountTypeDefinitions.OutletVoucher.Id) > 0;

    /// <summary>
    /// Gross sum only, e.g. 2.00 + 1.50 + 0.50 = 4.00. It is not kept in step with the stored
    /// DiscountTotal.
    /// </summary>
    [JsonIgnore]        public decimal TotalDiscount => ProductDiscount + OrderDiscount + DeliveryDiscount;

    /// <summary>
    /// A deal appears in a summary list only when it has a summary and no info message. With both
    /// or neither set, it appears in none of these lists.
    /// </summary>
    [JsonIgnore]        public List<SelectedDealDto> SelectedBogofDealsWithSummaryMessage => SelectedDeals.Where(q => q.DiscountTypeId == DiscountTypeDefinitions.BOGOF.Id).Where(q => !String.IsNullOrWhiteSpace(q.SummaryMessage) && String.IsNullOrWhiteSpace(q.InfoMessage)).ToList();
    [JsonIgnore]        public List<SelectedDealDto> SelectedProductDealsWithSummaryMessage => SelectedDeals.Where(q => q.DiscountTypeId == DiscountTypeDefinitions.ProductVoucher.Id).Where(q => !String.IsNullOrWhiteSpace(q.SummaryMessage) && String.IsNullOrWhiteSpace(q.InfoMessage)).ToList();
    /// <summary>
    /// Needs an info message and no summary, which is the reverse of the summary filters.
    /// </summary>
    [JsonIgnore]        public List<SelectedDealDto> SelectedBogofOrProductDealsWithInfoMessage => SelectedDeals.Where(q => q.DiscountTypeId == DiscountTypeDefinitions.BOGOF.Id || q.DiscountTypeId == DiscountTypeDefinitions.ProductVoucher.Id).Where(q => String.IsNullOrWhiteSpace(q.SummaryMessage) && !String.IsNullOrWhiteSpace(q.InfoMessage)).ToList();

    [JsonIgnore]        public List<SelectedDealDto> SelectedOutletDealsWithSummaryMessage => SelectedDeals.Where(q => q.DiscountTypeId == DiscountTypeDefinitions.OutletVoucher.Id).Where(q => !String.IsNullOrWhiteSpace(q.SummaryMessage) && String.IsNullOrWhiteSpace(q.InfoMessage)).ToList();
    [JsonIgnore]        public List<SelectedDealDto> SelectedOutletDealsWithInfoMessage => SelectedDeals.Where(q => q.DiscountTypeId == DiscountTypeDefinitions.OutletVoucher.Id).Where(q => String.IsNullOrWhiteSpace(q.SummaryMessage) && !String.IsNullOrWhiteSpace(q.InfoMessage)).ToList();

    /// <summary>
    /// Unlike the deal filters, this ignores InfoMessage. It throws when the voucher list is null.
    /// </summary>
    [JsonIgnore]        public List<CustomerLoyaltyVoucherDto> SelectedCustomerLoyaltyVouchersWithSummaryMessage => SelectedCustomerLoyaltyVouchers.Where(q => !String.IsNullOrWhiteSpace(q.SummaryMessage)).ToList();

    public string StripePaymentIntentClientSecret { get; set; }
}
