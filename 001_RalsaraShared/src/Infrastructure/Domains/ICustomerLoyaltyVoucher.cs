/*
 * Describes a loyalty voucher: identity, creation time, optional expiry date, discount value,
 * display texts, a friendly code and a MutuallyExclusive flag.
 */
namespace Ralsara.Shared.Infrastructure.Domains
{
    public  interface ICustomerLoyaltyVoucher
    {
        Guid Id { get; set; }
        DateTimeOffset CreatedAt { get; set; }
        DateOnly? ExpiresAt { get; set; }
        decimal DiscountValue { get; set; }
        string Name { get; set; }
        string Description { get; set; }
        string FriendlyCode { get; set; }
        bool MutuallyExclusive { get; set; }
    }
}
