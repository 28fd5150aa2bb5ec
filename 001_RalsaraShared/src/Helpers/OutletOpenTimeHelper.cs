/*
 * Decides from a list of weekly OutletOpenTimeDto entries whether an outlet is open at a given
 * weekday and time of day, and how long an entry stays open. GetActive finds the first entry whose
 * window contains the moment, and that window may run past midnight into the next weekday. IsOpen,
 * IsOpenForCollection and IsOpenForDelivery all go through GetActive and then test the flags on
 * the entry it returns. GetRemainingMinutes takes one entry plus a full DateTimeOffset and counts
 * the minutes left until that entry closes.
 */
using Ralsara.Shared.Domains.Outlet.Dtos;
using Ralsara.Shared.Utils.Extensions;

namespace Ralsara.Shared.Helpers;

public static class OutletOpenTimeHelper
{
    public static bool IsOpen(List<OutletOpenTimeDto> openingHours, TimeSpan now, DayOfWeek day)
    {
        var active = GetActive(openingHours, now, day);

        return active != null;
    }


    /// <summary>
    /// Only the first matching entry is checked, so a later overlapping entry with CollectionHours
    /// set is ignored; delivery below works the same way with DeliveryHours.
    /// </summary>
    public static bool IsOpenForCollection(List<OutletOpenTimeDto> openingHours, TimeSpan now, DayOfWeek day)
    {
        var active = GetActive(openingHours, now, day);

        if (active == null) return false;

        if (active.CollectionHours) return true;

        return false;
    }


    public static bool IsOpenForDelivery(List<OutletOpenTimeDto> openingHours, TimeSpan now, DayOfWeek day)
    {
        var active = GetActive(openingHours, now, day);

        if (active == null) return false;

        if (active.DeliveryHours) return true;

        return false;
    }


    public static OutletOpenTimeDto? GetActive(IEnumerable<OutletOpenTimeDto>? openingHours, TimeSpan now, DayOfWeek day)
    {
        // A null list yields no active entry, which the callers read as closed.
        if (openingHours == null) return null;

        // Returns the first entry whose window contains the time, so when entries overlap, list
        // order decides which one wins.
        foreach (var oh in openingHours)
        {
            var openingDay = oh.Day;
            var openingTime = new TimeSpan(oh.OpeningHour, oh.OpeningMinute, 0);

            var closingDay = oh.Day;
            // closingTime can exceed 24 hours when the window runs past midnight; the next-day
            // check subtracts one day from it, so 22:00 plus 360 minutes gives 28:00 and still
            // matches up to 04:00 on the following day.
            var closingTime = openingTime + TimeSpan.FromMinutes(oh.OpenForMinutes);

            if (closingTime.TotalDays > 0) //for example opening at 22:00 closing at 04:00
                closingDay = oh.Day.GetNextDay();

            //now is after opening time
            if (day == openingDay)
            {
                // Both ends are inclusive: with 22:00 for 360 minutes, 23:00 matches, while 21:00
                // moves on to the next entry.
                if (now >= openingTime && now <= closingTime)
                    return oh;

                // An entry is tested against its next-day tail only when the given day is not its
                // opening day.
                continue;
            }

            //now is before closing time
            if (day == closingDay && now <= closingTime.Add(TimeSpan.FromDays(-1)))
                return oh;
        }

        return null;
    }


    /// <summary>
    /// Counts minutes from the entry's opening on dt's date, or on the previous date when dt falls
    /// on the following weekday. For example, opening at 22:00 for 360 minutes with dt at 01:30 the
    /// next day gives 360 - 210 = 150. Returns null when the entry is null or when dt falls on
    /// neither day.
    /// </summary>
    public static int? GetRemainingMinutes(OutletOpenTimeDto? oh, DateTimeOffset dt)
    {
        if (oh == null)
            return null;

        if (oh.Day == dt.DayOfWeek)
        {
            var openTime = new DateTimeOffset(dt.Year, dt.Month, dt.Day, oh.OpeningHour, oh.OpeningMinute, 0, dt.Offset);

            var actualMinutes = dt - openTime;
            // The int cast drops partial minutes, and the result turns negative once dt is past
            // closing because nothing clamps it.
            var remainMinutes = oh.OpenForMinutes - (int)actualMinutes.TotalMinutes;

            return remainMinutes;
        }

        if (oh.Day.GetNextDay() == dt.DayOfWeek)
        {
            var openTime = new DateTimeOffset(dt.Year, dt.Month, dt.Day, oh.OpeningHour, oh.OpeningMinute, 0, dt.Offset).AddDays(-1);

            var actualMinutes = dt - openTime;
            var remainMinutes = oh.OpenForMinutes - (int)actualMinutes.TotalMinutes;

            return remainMinutes;
        }

        return null;
    }
}
