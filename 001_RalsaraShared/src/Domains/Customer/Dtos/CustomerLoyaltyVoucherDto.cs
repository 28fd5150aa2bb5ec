using Ralsara.Shared.Infrastructure.Domains;

namespace Ralsara.Shared.Domains.Customer.Dtos;

public class CustomerLoyaltyVoucherDto : ICustomerLoyaltyVoucher
{
    public Guid Id { get; set; }
    public DateTimeOffset CreatedAt { get; set; }
    /// <summary>
    /// DateOnly, so the expiry has no time-of-day part.
    /// </summary>
    public DateOnly? ExpiresAt { get; set; }
    public decimal DiscountValue { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public string FriendlyCode { get; set; }
    public bool IsUsed { get; set; }
    public bool MutuallyExclusive { get; set; }
    /// <summary>
    /// Ensure this is not be chnaged where it is set, it should be set on the client and then transfered to the server.
    /// </summary>
    public string SummaryMessage { get; set; }

    /// <summary>
    /// Overwrites any earlier value with no check on the argument, so null is stored as is.
    /// </summary>
    public void SetSummaryMessage(string summaryMessage)
    {
        SummaryMessage = summaryMessage;
    }
}
