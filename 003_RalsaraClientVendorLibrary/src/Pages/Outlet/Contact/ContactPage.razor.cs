using Ralsara.Shared.Utils.Extensions;

namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Contact
{
    public class ContactPage : ContactPageVM
    {
    }
}
