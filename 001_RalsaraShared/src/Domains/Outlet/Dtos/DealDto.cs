/*
 * Describes a deal as sent over JSON: its discount settings, optional timer and covered products,
 * with discount and calculation types resolved from the shared definition lists.
 */
using System.Text.Json.Serialization;
using Ralsara.Shared.Definitions;

namespace Ralsara.Shared.Domains.Outlet.Dtos;
public class DealDto
{
    public DealDto()
    {
        // ProductIds starts as an empty list, so callers can add to it without a null check.
        ProductIds = new();
    }
    
    public Guid Id { get; set; }
    public int DiscountTypeId { get; set; }
    public OutletTimerDto? Timer { get; set; }
    public string? Name { get; set; }
    public string? Description { get; set; }
    public decimal DiscountValue { get; set; }
    public int? CalculationTypeId { get; set; }
    public decimal MinimumOrderValue { get; set; }
    public int BogofMinNumberOfItems { get; set; }
    public bool SingleUse { get; set; }
    public bool MutuallyExclusive { get; set; }
    public bool AutoApplied { get; set; }
    public string? FriendlyCode { get; set; }
    public bool DisplayOnApp { get; set; }
    public string? AppImageUri { get; set; }

    /// <summary>
    /// Looked up on every read and left out of JSON; null when no definition has a matching Id.
    /// </summary>
    [JsonIgnore]
    public DiscountTypeDto? DiscountType => DiscountTypeDefinitions.Items.FirstOrDefault(q => q.Id == DiscountTypeId);
    [JsonIgnore]
    public CalculationTypeDto? CalculationType => CalculationTypeDefinitions.Collection.FirstOrDefault(q => q.Id == CalculationTypeId);
    public List<Guid> ProductIds { get; set; }
}
