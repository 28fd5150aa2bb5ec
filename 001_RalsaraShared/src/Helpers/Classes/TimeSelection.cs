/*
 * Represents a weekday and a time of day, and each instance gets a fresh Guid Id.
 */
namespace Ralsara.Shared.Helpers.Classes;

public class TimeSelection
{
    public TimeSelection(DayOfWeek day, int hour, int minute)
    {
        Id = Guid.NewGuid();
        Day = day;
        Hour = hour;
        Minute = minute;
    }

    /// <summary>
    /// Only this constructor sets TotalMinutes, which otherwise stays 0.
    /// </summary>
    public TimeSelection(DayOfWeek day, int hour, int minute, int totalMinutes)
    {
        Id = Guid.NewGuid();
        Day = day;
        Hour = hour;
        Minute = minute;
        TotalMinutes = totalMinutes;
    }

    public Guid Id { get; }
    public DayOfWeek Day { get; }
    public int Hour { get; }
    public int Minute { get; }
    public int TotalMinutes { get; }

    /// <summary>
    /// Shortens the day to three letters and pads hour and minute to two digits, so Monday, 9, 5
    /// gives "(Mon) 09:05".
    /// </summary>
    public string Text => $"({Day.ToString().Substring(0, 3)}) {Hour:00}:{Minute:00}";
}
