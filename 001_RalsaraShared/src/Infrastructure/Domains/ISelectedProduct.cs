/*
 * Describes an order line: name, computed TotalPrice, optional product id, and the flags and
 * counters tracking its part in deals.
 */
namespace Ralsara.Shared.Infrastructure.Domains
{
    public interface ISelectedProduct
    {
        Guid Id { get; set; }
        string Name { get; set; }
        decimal TotalPrice { get; }
        Guid? ProductId { get; set; }
        int BogofBuyXCountedOnMe { get; set; }
        List<Guid>? SelectedOriginalDealIds { get; set; }
        bool IsBogof { get; set; }
        bool SelectedForBogofDeal { get; set; }
    }
}
