using Microsoft.AspNetCore.Components;

namespace Ralsara.Client.Vendor.Library.Shared;
public partial class VendorService : VendorServiceVM
{
}
