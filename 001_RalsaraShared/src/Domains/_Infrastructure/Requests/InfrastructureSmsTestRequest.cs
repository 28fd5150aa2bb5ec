/*
 * Holds the recipient and text for a test SMS, fixed at construction.
 */
namespace Ralsara.Shared.Domains._Infrastructure.Requests;

public class InfrastructureSmsTestRequest
{
    public InfrastructureSmsTestRequest(string to, string text)
    {
        To = to;
        Text = text;
    }

    public string To { get; }
    public string Text { get; }
}
