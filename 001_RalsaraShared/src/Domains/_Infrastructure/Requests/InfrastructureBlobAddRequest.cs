/*
 * Request carrying a list of TFile items to add as blobs, paired with an empty response type.
 */
using Ralsara.Shared.Utils;

namespace Ralsara.Shared.Domains._Infrastructure.Requests;

public class InfrastructureBlobAddRequest
{
    public InfrastructureBlobAddRequest(List<TFile> files)
    {
        Files = files;
    }

    public List<TFile> Files { get; }
}

public class InfrastructureBlobAddResponse : IResponse
{
}
