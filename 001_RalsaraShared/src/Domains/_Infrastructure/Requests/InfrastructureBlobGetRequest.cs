/*
 * Pairs a request naming blobs by string with a response that carries a TFile list; each stores
 * the list reference passed to its constructor rather than a copy.
 */
using Ralsara.Shared.Utils;

namespace Ralsara.Shared.Domains._Infrastructure.Requests;

public class InfrastructureBlobGetRequest
{
    public InfrastructureBlobGetRequest(List<string> blobNames)
    {
        BlobNames = blobNames;
    }

    public List<string> BlobNames { get; }
}

public class InfrastructureBlobGetResponse : IResponse
{
    public InfrastructureBlobGetResponse(List<TFile> files)
    {
        Files = files;
    }

    public List<TFile> Files { get; }
}
