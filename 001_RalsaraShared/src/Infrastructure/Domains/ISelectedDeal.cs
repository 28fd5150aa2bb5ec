/*
 * Describes a deal applied to an order: its value, discount type id, buy-X-get-one fields, and
 * setters for an info and a summary message.
 */
namespace Ralsara.Shared.Infrastructure.Domains
{
    public interface ISelectedDeal
    {
        Guid Id { get; set; }
        decimal Value  { get; set; }
        int DiscountTypeId { get; set; }
        int BogofMinNumberOfItems { get; set; } 
        List<Guid>? BogofBuyXSelectedProductIds { get; set; } 
        Guid? BogofGetOneSelectedProductId { get; set; } 

        void SetInfoMessage(string infoMessage);

        void SetSummaryMessage(string summaryMessage);
    }
}
