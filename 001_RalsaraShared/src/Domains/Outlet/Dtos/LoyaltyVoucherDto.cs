/*
 * Describes a loyalty voucher bought with points, working out its money value from the points it
 * needs.
 */
using Ralsara.Shared.Utils.Extensions;

namespace Ralsara.Shared.Domains.Outlet.Dtos;
public class LoyaltyVoucherDto
{
    public Guid Id { get; set; }
    public string? Name { get; set; }
    public string? Description { get; set; }
    public string? FriendlyCode { get; set; }
    public uint? Expiration { get; set; }
    public uint RequiredPoints { get; set; }
    public decimal PointsToDiscountValueRate { get; set; }
    public bool SingleUse { get; set; }
    public bool MutuallyExclusive { get; set; }
    /// <summary>
    /// For example 500 required points at a rate of 0.01 give 5.00, which the next property formats
    /// with AsPound.
    /// </summary>
    public decimal CalculatedVoucherValue => RequiredPoints * PointsToDiscountValueRate;
    public string CalculatedVoucherValueText => CalculatedVoucherValue.AsPound();
}
