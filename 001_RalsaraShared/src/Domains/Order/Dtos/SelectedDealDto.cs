/*
 * Represents a deal applied to an order, built from a DealDto by one of three factories. Each
 * factory stamps a fresh Id, keeps the source deal's id in OriginalDealId, fixes the discount type
 * and copies the shared descriptive and usage flags the same way. The BOGOF factory leaves
 * CalculationType null and DiscountValue and MinimumOrderValue at zero. The two voucher factories
 * copy those values and resolve CalculationType from a lookup. DisplayName appends the friendly
 * code for manually entered deals, and the info and summary messages are set through plain
 * setters.
 */
using Ralsara.Shared.Definitions;
using Ralsara.Shared.Domains.Outlet.Dtos;
using Ralsara.Shared.Infrastructure.Domains;
using System.Text.Json.Serialization;

namespace Ralsara.Shared.Domains.Order.Dtos;

public class SelectedDealDto : ISelectedDeal
{
    public Guid Id { get; set; }
    public decimal Value { get; set; }
    public Guid? OriginalDealId { get; set; }
    public int DiscountTypeId { get; set; }
    public string DiscountTypeName { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public decimal DiscountValue { get; set; }
    public CalculationTypeDto CalculationType { get; set; }
    public decimal MinimumOrderValue { get; set; }
    public int BogofMinNumberOfItems { get; set; }
    public bool SingleUse { get; set; }
    public bool MutuallyExclusive { get; set; }
    public bool AutoApplied { get; set; }
    public string FriendlyCode { get; set; }
    public List<Guid> BogofBuyXSelectedProductIds { get; set; } = new List<Guid>();
    public Guid? BogofGetOneSelectedProductId { get; set; }
    public Guid? ProductVoucherSelectedProductId { get; set; }

    /// <summary>
    /// Records no chosen products: the buy list starts empty and BogofGetOneSelectedProductId stays
    /// null, while the minimum item count comes from the deal.
    /// </summary>
    public static SelectedDealDto FromBogofDeal(DealDto deal)
    {
        return new SelectedDealDto
        {
            Id = Guid.NewGuid(),
            OriginalDealId = deal.Id,
            DiscountTypeId = DiscountTypeDefinitions.BOGOF.Id,
            DiscountTypeName = DiscountTypeDefinitions.BOGOF.Name,
            Name = deal.Name,
            Description = deal.Description,
            SingleUse = deal.SingleUse,
            MutuallyExclusive = deal.MutuallyExclusive,
            AutoApplied = deal.AutoApplied,
            FriendlyCode = deal.FriendlyCode,

            CalculationType = null,
            BogofMinNumberOfItems = deal.BogofMinNumberOfItems,
            BogofBuyXSelectedProductIds = new List<Guid>(),
        };
    }

    /// <summary>
    /// First throws InvalidOperationException when no entry in
    /// CalculationTypeDefinitions.Collection matches deal.CalculationTypeId, and the BOGOF fields
    /// stay at their defaults.
    /// </summary>
    public static SelectedDealDto FromProductDeal(DealDto deal)
    {
        return new SelectedDealDto
        {
            Id = Guid.NewGuid(),
            OriginalDealId = deal.Id,
            DiscountTypeId = DiscountTypeDefinitions.ProductVoucher.Id,
            DiscountTypeName = DiscountTypeDefinitions.ProductVoucher.Name,
            Name = deal.Name,
            Description = deal.Description,
            SingleUse = deal.SingleUse,
            MutuallyExclusive = deal.MutuallyExclusive,
            AutoApplied = deal.AutoApplied,
            FriendlyCode = deal.FriendlyCode,

            DiscountValue = deal.DiscountValue,
            CalculationType = CalculationTypeDefinitions.Collection.First(q => q.Id == deal.CalculationTypeId),
            MinimumOrderValue = deal.MinimumOrderValue,
        };
    }
    /// <summary>
    /// Differs from FromProductDeal only in the discount type id and name, and throws the same way
    /// when the calculation type id is unknown.
    /// </summary>
    public static SelectedDealDto FromOutletDeal(DealDto deal)
    {
        return new SelectedDealDto
        {
            Id = Guid.NewGuid(),
            OriginalDealId = deal.Id,
            DiscountTypeId = DiscountTypeDefinitions.OutletVoucher.Id,
            DiscountTypeName = DiscountTypeDefinitions.OutletVoucher.Name,
            Name = deal.Name,
            Description = deal.Description,
            SingleUse = deal.SingleUse,
            MutuallyExclusive = deal.MutuallyExclusive,
            AutoApplied = deal.AutoApplied,
            FriendlyCode = deal.FriendlyCode,

            DiscountValue = deal.DiscountValue,
            CalculationType = CalculationTypeDefinitions.Collection.First(q => q.Id == deal.CalculationTypeId),
            MinimumOrderValue = deal.MinimumOrderValue,
        };
    }

    /// <summary>
    /// Computed and left out of JSON. For a deal that is not auto-applied and has a non-blank code,
    /// e.g. Name "Pizza Deal" with FriendlyCode "SAVE10", it returns "Pizza Deal [SAVE10]".
    /// Otherwise it returns Name unchanged.
    /// </summary>
    [JsonIgnore] public string DisplayName
    {
        get
        {
            var name = this.Name;

            if (!AutoApplied && !String.IsNullOrWhiteSpace(FriendlyCode))
                name += " [" + FriendlyCode + "]";

            return name;
        }
    }

    /// <summary>
    /// Both messages also have public setters, so each Set method is equivalent to assigning the
    /// property directly.
    /// </summary>
    public string InfoMessage { get; set; }
    public void SetInfoMessage(string infoMessage) => this.InfoMessage = infoMessage;

    public string SummaryMessage { get; set; }
    public void SetSummaryMessage(string summaryMessage) => this.SummaryMessage = summaryMessage;
}
