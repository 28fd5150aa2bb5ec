/*
 * Order line for a chosen product with its options, deal flags and availability, plus a method
 * that recomputes the line total.
 */
using Ralsara.Shared.Domains.Menu.Dtos;
using Ralsara.Shared.Infrastructure.Domains;
using System.Text.Json.Serialization;

namespace Ralsara.Shared.Domains.Order.Dtos;

public class SelectedProductDto : ISelectedProduct
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public decimal BasePrice { get; set; }
    public decimal TotalPrice { get; set; }
    public int Quantity { get; set; }
    public string Note { get; set; }
    public string Plu { get; set; }
    public int CategoryOrderNumber { get; set; }
    public string CategoryName { get; set; }
    public Guid? ImageId { get; set; }
    public List<SelectedOptionDto> SelectedOptions { get; set; } = new List<SelectedOptionDto>();
    public Guid? ProductId { get; set; }
    public bool IsBogof { get; set; }
    public List<Guid> SelectedOriginalDealIds { get; set; }
    public bool AvailableForCollection { get; set; }
    public bool AvailableForDelivery { get; set; }
    public bool SelectedForBogofDeal { get; set; }
    public int BogofBuyXCountedOnMe { get; set; }

    /// <summary>
    /// Recomputes from scratch as base price plus each option's price times its quantity, then
    /// multiplies by the line quantity. For example, base 5 with options 1×2 and 0.5×1 gives 7.5,
    /// and times 2 gives 15. Null options count as none, and Quantity 0 gives 0.
    /// </summary>
    public void SetTotalPrice()
    {
        this.TotalPrice = this.BasePrice;

        if (this.SelectedOptions != null)
        {
            foreach (var selectedOption in this.SelectedOptions)
            {
                this.TotalPrice += selectedOption.Price * selectedOption.Quantity;
            }
        }

        this.TotalPrice *= this.Quantity;
    }
}
