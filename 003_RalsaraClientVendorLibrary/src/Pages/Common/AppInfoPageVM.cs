/*
 * Component base that only receives the cascaded VendorService and adds no state or behaviour of
 * its own.
 */
using Ralsara.Client.Vendor.Library.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;


namespace Ralsara.Client.Vendor.Library.Pages.Common;

public class AppInfoPageVM : ComponentBase
{
	[CascadingParameter] public VendorService VendorService { get; set; }




}
