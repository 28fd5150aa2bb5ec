/*
 * Holds one delivery charge band: a price and minimum spend between two distance thresholds in
 * kilometres, plus an optional postcode whitelist.
 */
namespace Ralsara.Shared.Domains.Outlet.Dtos
{
    public class DeliveryChargeDto
    {
        public Guid Id { get; set; }
        public double UpperThresholdKm { get; set; }
        public double LowerThresholdKm { get; set; }
        public decimal Price { get; set; }
        public decimal MinimumSpend { get; set; }
        public bool UsingOnlyPostcodes { get; set; }
        public string? PostcodeWhitelist { get; set; }
    }
}
