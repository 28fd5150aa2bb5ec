/*
 * Immutable message; ProgressStart sends IsRunning true and ProgressStop sends false.
 */
namespace Ralsara.Client.Vendor.Library.Utils.ComponentMessages;

public class ProgressMessage
{
    public ProgressMessage(bool isRunning)
    {
        IsRunning = isRunning;
    }

    public bool IsRunning { get; }
}
