using Microsoft.AspNetCore.Components;

namespace Ralsara.Client.Vendor.Library.Shared.Components.Placeholders;

public partial class MenuToolbarPlaceholderComponent : ComponentBase
{
}
