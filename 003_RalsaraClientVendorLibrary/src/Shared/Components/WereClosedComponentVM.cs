/*
 * Exposes one parameter, OpeningHours, a list of day and display-text pairs set by the parent.
 */
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Microsoft.AspNetCore.Components;

namespace Ralsara.Client.Vendor.Library.Shared.Components;

public class WereClosedComponentVM : ComponentVMBase
{
    [Parameter] public List<(string Day, string Display)> OpeningHours { get; set; }
}
