namespace Ralsara.Client.Vendor.Library.Shared.Components.Basket;

/// <summary>
/// CheckoutCardPayment shows the stored card-payment order without removal. The other kinds show
/// the current order and allow removal.
/// </summary>
public enum BasketKind
{
    Default,
    Order,
    Checkout,
    CheckoutCardPayment
}
