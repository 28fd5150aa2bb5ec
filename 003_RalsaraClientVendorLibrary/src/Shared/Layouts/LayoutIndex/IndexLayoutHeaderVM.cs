/*
 * Base for the index header; it receives VendorService as a cascading parameter from an ancestor
 * component.
 */
using Microsoft.AspNetCore.Components;

namespace Ralsara.Client.Vendor.Library.Shared.Layouts.LayoutIndex
{
    public class IndexLayoutHeaderVM : LayoutComponentBase
    {
        [CascadingParameter] protected VendorService VendorService { get; set; } = default!;
    }
}
