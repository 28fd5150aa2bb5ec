/*
 * Lists four notification kinds: success, info, warning and error.
 */
namespace Ralsara.Shared.ClientDefinitions
{
    public enum NotificationType
    {
        Success,
        Info,
        Warning,
        Error
    }
}
