/*
 * Defines the two built-in payment types, cash and card via Stripe, and gathers both in an
 * observable collection when the class is first used. CanBeUsed decides from the flags passed in
 * whether a given type may be offered.
 */
using Ralsara.Shared.Domains.Order.Dtos;
using System.Collections.ObjectModel;

namespace Ralsara.Shared.Definitions;

public static class PaymentTypeDefinitions
{
    static PaymentTypeDefinitions()
    {

        Collection.Add(Cash);
        Collection.Add(Stripe);
    }

    public static ObservableCollection<PaymentTypeDto> Collection { get; } = [];


    public static PaymentTypeDto Cash { get; } = new()
    {
        Id = 10,
        Name = "Cash",
        DisplayName = "Cash",
        IconName = "cash"
    };

    public static PaymentTypeDto Stripe { get; } = new()
    {
        Id = 20,
        Name = "Stripe",
        DisplayName = "Card",
        IconName = "credit-card-fill"
    };


    /// <summary>
    /// Matches on Id only. Cash needs acceptCash plus either hasLiu or allowGuestCashCheckout, so
    /// acceptCash true with both others false gives false. Card needs acceptCard and a non-blank
    /// Stripe key. Any other Id returns false.
    /// </summary>
    public static bool CanBeUsed(PaymentTypeDto paymentType,
        bool acceptCash, bool acceptCard, bool hasLiu, bool allowGuestCashCheckout, string stripeClientKey)
    {

        if (paymentType.Id == PaymentTypeDefinitions.Cash.Id)
        {
            if (!acceptCash)
            {
                return false;
            }

            if (!hasLiu && !allowGuestCashCheckout)
            {
                return false;
            }

            return true;
        }
        if (paymentType.Id == PaymentTypeDefinitions.Stripe.Id)
        {
            if (!acceptCard)
            {
                return false;
            }
            if (string.IsNullOrWhiteSpace(stripeClientKey))
            {
                return false;
            }
            return true;
        }
        return false;
    }

}
