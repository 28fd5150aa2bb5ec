using Microsoft.AspNetCore.Components;

namespace Ralsara.Client.Vendor.Library.Shared.Components;

/// <summary>
/// Base for ClientVersionComponent; it holds no state or logic of its own.
/// </summary>
public class ClientVersionComponentVM : ComponentBase
{
}
