namespace Ralsara.Shared.Utils;

/// <summary>A file carried by the infrastructure blob requests; nothing in this app reads its fields.</summary>
public class TFile
{
}
