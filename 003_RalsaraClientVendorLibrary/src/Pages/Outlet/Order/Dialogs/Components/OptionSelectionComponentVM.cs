/*
 * Holds OptionSelectionComponent's inputs: the option groups to render, and the dialog, received
 * as a cascading value, that handles selection changes.
 */
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Ralsara.Shared.Domains.Menu.Dtos;
using Microsoft.AspNetCore.Components;

namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Order.Dialogs.Components
{
    public class OptionSelectionComponentVM : ComponentVMBase
    {
        [CascadingParameter]
        public DlgProductOptionSelector DlgProductOptionSelector { get; set; }

        [Parameter]
        public List<OptionGroupDto> OptionGroups { get; set; }
    }
}
