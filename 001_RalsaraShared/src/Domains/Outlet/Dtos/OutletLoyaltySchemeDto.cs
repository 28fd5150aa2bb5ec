/*
 * Holds an outlet's loyalty rates and vouchers; OrderLoyaltyVouchers replaces the list with one
 * sorted by calculated value, cheapest first, and leaves a null list alone.
 */
namespace Ralsara.Shared.Domains.Outlet.Dtos;
public class OutletLoyaltySchemeDto
{
    public uint? DefaultExpiration { get; set; }
    public decimal OrderValueToPointsRate { get; set; }
    public decimal DefaultPointsToDiscountValueRate { get; set; }
    public List<LoyaltyVoucherDto>? LoyaltyVouchers { get; set; }    

    public void OrderLoyaltyVouchers()
    {
        if (LoyaltyVouchers == null)
            return;
        
        LoyaltyVouchers = LoyaltyVouchers.OrderBy(q => q.CalculatedVoucherValue).ToList();
    }
}
