namespace Ralsara.Client.Vendor.Library.Shared.Components;

public partial class WereClosedComponent : WereClosedComponentVM
{
}
