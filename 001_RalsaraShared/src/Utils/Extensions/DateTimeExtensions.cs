/*
 * Date helpers: moving to the next weekday, and formatting a DateTimeOffset in local time at a
 * chosen precision.
 */
namespace Ralsara.Shared.Utils.Extensions;

public enum DateTimePrecision
{
    DateTimeComplete,
    DateTimeMinute,
    Date,
    TimeComplete,
    TimeMinute,
}

public static class DateTimeExtensions
{
    /// <summary>
    /// Wraps with modulo 7, so Saturday (6) becomes Sunday (0).
    /// </summary>
    public static DayOfWeek GetNextDay(this DayOfWeek dayOfWeek) => (DayOfWeek)(((int)dayOfWeek + 1) % 7);

    /// <summary>
    /// DateTimeComplete falls through to the default pattern, giving day/month/year with hours,
    /// minutes and seconds.
    /// </summary>
    public static string AsLocalTime(this DateTimeOffset value, DateTimePrecision precision = DateTimePrecision.DateTimeComplete)
        => value.ToLocalTime().ToString(precision switch
        {
            DateTimePrecision.DateTimeMinute => "dd/MM/yyyy HH:mm",
            DateTimePrecision.Date => "dd/MM/yyyy",
            DateTimePrecision.TimeComplete => "HH:mm:ss",
            DateTimePrecision.TimeMinute => "HH:mm",
            _ => "dd/MM/yyyy HH:mm:ss",
        });
}
