/*
 * Holds the few outlet fields needed to pick an outlet and checks whether it is open now, in the
 * same order as OutletDto: disabled ordering first, then always-open, then the helper.
 */
using Ralsara.Shared.Helpers;

namespace Ralsara.Shared.Domains.Outlet.Dtos;
public class OutletDtoForSelection
{
    public Guid Id { get; set; }
    public string? Name { get; set; }
    public string? FriendlyId { get; set; }
    public bool IsAlwaysOpen { get; set; }
    public bool OrderingEnabled { get; set; }
    public List<OutletOpenTimeDto>? OpenTimes { get; set; }

    public bool IsOpenNow()
    {
        if (!OrderingEnabled)
            return false;
        
        if (IsAlwaysOpen)
            return true;
        
        return OutletOpenTimeHelper.IsOpen(OpenTimes, DateTimeOffset.Now.ToLocalTime().TimeOfDay, DateTimeOffset.Now.ToLocalTime().DayOfWeek);
    }
}
