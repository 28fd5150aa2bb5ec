/*
 * Immutable message carrying an OutletDto, received by the outlet layout header and footer.
 */
using Ralsara.Shared.Domains.Outlet.Dtos;

namespace Ralsara.Client.Vendor.Library.Utils.ComponentMessages;

public class OutletMessage
{
    public OutletMessage(OutletDto outlet)
    {
        Outlet = outlet;
    }

    public OutletDto Outlet { get; }

}
