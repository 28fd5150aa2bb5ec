/*
 * Immutable message pairing a notification type with its text, sent by the view-model bases' Show
 * helpers.
 */
using Ralsara.Shared.ClientDefinitions;

namespace Ralsara.Client.Vendor.Library.Utils.ComponentMessages;

public class ToastMessage
{
    public ToastMessage(NotificationType type, string message)
    {
        Type = type;
        Message = message;
    }

    public NotificationType Type { get; }
    public string Message { get; }
}
