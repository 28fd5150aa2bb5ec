/*
 * Component parameters for displaying an outlet's opening hours: an always-open flag and a list of
 * string pairs.
 */
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;

namespace Ralsara.Client.Vendor.Library.Shared.Layouts.LayoutOutlet;

public class OutletOpenTimesComponentVM : ComponentVMBase
{
    [Parameter] public bool OutletIsAlwaysOpen { get; set; }
    [Parameter] public List<(string, string)> OpenTimes { get; set; } = default!;
}
