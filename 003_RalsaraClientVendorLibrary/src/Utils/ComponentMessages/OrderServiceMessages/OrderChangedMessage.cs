/*
 * Carries no data; only its type identifies it on a messenger.
 */
namespace Ralsara.Client.Vendor.Library.Utils.ComponentMessages.OrderServiceMessages;

public class OrderChangedMessage
{
}
