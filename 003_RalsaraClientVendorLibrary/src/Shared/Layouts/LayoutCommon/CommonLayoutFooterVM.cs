/*
 * Base for the shared footer layout, giving it the vendor service cascaded from an enclosing
 * component.
 */
using Microsoft.AspNetCore.Components;

namespace Ralsara.Client.Vendor.Library.Shared.Layouts.LayoutCommon;

public class CommonLayoutFooterVM
    : LayoutComponentBase
{
    #region Properties (Cascading)

    [CascadingParameter]
    protected VendorService VendorService { get; set; }

    #endregion
}
