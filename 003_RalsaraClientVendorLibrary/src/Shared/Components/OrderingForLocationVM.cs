using Microsoft.AspNetCore.Components;
using Ralsara.Client.Vendor.Library.Services.Navigation;
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Ralsara.Shared.Domains.Outlet.Dtos;

namespace Ralsara.Client.Vendor.Library.Shared.Components;

public class OrderingForLocationVM : ComponentVMBase
{
    [Parameter] public OutletDto? Outlet { get; set; }
    [Parameter] public List<OutletDtoForSelection>? Outlets { get; set; }

    /// <summary>
    /// forceLoad makes the browser reload the whole app at the chosen outlet's order URL instead of
    /// routing client-side. FriendlyId is assumed set.
    /// </summary>
    internal void SelectOutlet(OutletDtoForSelection outlet)
    {
        NavM.NavigateTo(NavS.Order(outlet.FriendlyId!), forceLoad: true);
    }
}
