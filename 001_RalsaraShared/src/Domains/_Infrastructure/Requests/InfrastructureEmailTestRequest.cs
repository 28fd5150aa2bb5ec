/*
 * Request holding recipient, subject and body for a test email, all set once in the constructor
 * and exposed read-only.
 */
using Ralsara.Shared.Utils;

namespace Ralsara.Shared.Domains._Infrastructure.Requests;

public class InfrastructureEmailTestRequest
{
    public InfrastructureEmailTestRequest(string to, string subject, string body)
    {
        To = to;
        Subject = subject;
        Body = body;
    }

    public string To { get; }
    public string Subject { get; }
    public string Body { get; }
}
