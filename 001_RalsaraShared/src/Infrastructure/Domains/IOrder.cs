/*
 * Exposes an order's selections and money figures through an interface, so code can read and write
 * them without the concrete order class. Selected products are a read-only list, while deals and
 * loyalty vouchers also have methods to add one, add many or clear. Every money figure except
 * ServiceChargeToCustomer comes as a gross, Net and Vat trio, covering products, order discount,
 * service charge, delivery, total discount and payment.
 */
namespace Ralsara.Shared.Infrastructure.Domains
{
    public interface IOrder
    {
        /// <summary>
        /// A single amount paired with a type id, with no Net or Vat counterpart.
        /// </summary>
        decimal ServiceChargeToCustomer { get; set; }
        int ServiceChargeToCustomerTypeId { get; set; }

        /// <summary>
        /// Getter-only lists; for deals and vouchers the separate Add, AddRange and Clear methods
        /// are the declared way to change the selection.
        /// </summary>
        List<ISelectedProduct> ISelectedProducts { get; }
        List<ISelectedDeal> ISelectedDeals { get;}
        void SelectedDealsAdd(ISelectedDeal iSelectedDeal);
        void SelectedDealsAddRange(List<ISelectedDeal> iSelectedDeals);
        void SelectedDealsClear();

        List<ICustomerLoyaltyVoucher> ISelectedCustomerLoyaltyVouchers { get; }
        void SelectedCustomerLoyaltyVouchersAdd(ICustomerLoyaltyVoucher iCustomerLoyaltyVoucher);
        void SelectedCustomerLoyaltyVouchersAddRange(List<ICustomerLoyaltyVoucher> iCustomerLoyaltyVouchers);
        void SelectedCustomerLoyaltyVouchersClear();


        decimal ProductSubTotal { get; set; }
        decimal ProductSubTotalNet { get; set; }
        decimal ProductSubTotalVat { get; set; }
        decimal ProductDiscount { get; set; }
        decimal ProductDiscountNet { get; set; }
        decimal ProductDiscountVat { get; set; }
        decimal ProductTotal { get; set; }
        decimal ProductTotalNet { get; set; }
        decimal ProductTotalVat { get; set; }

        decimal OrderDiscount { get; set; }
        decimal OrderDiscountNet { get; set; }
        decimal OrderDiscountVat { get; set; }
        decimal OrderTotal { get; set; }
        decimal OrderTotalNet { get; set; }
        decimal OrderTotalVat { get; set; }

        decimal ServiceCharge { get; set; }
        decimal ServiceChargeNet { get; set; }
        decimal ServiceChargeVat { get; set; }

        decimal DeliveryCost { get; set; }
        decimal DeliveryCostNet { get; set; }
        decimal DeliveryCostVat { get; set; }
        decimal DeliveryDiscount { get; set; }
        decimal DeliveryDiscountNet { get; set; }
        decimal DeliveryDiscountVat { get; set; }

        decimal DiscountTotal { get; set; }
        decimal DiscountTotalNet { get; set; }
        decimal DiscountTotalVat { get; set; }

        decimal PaymentTotal { get; set; }
        decimal PaymentTotalNet { get; set; }
        decimal PaymentTotalVat { get; set; }
    }
}
