/*
 * Declares a notification service class that has no members and no behaviour.
 */
namespace Ralsara.Client.Vendor.Library.Services.Notification;

public class NotificationService
{
    
}
