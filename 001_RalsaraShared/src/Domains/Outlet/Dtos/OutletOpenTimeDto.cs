/*
 * Describes one opening period by weekday, start time and length in minutes, and derives its
 * closing time and a short label.
 */
using Ralsara.Shared.Utils.Extensions;

namespace Ralsara.Shared.Domains.Outlet.Dtos
{
    public class OutletOpenTimeDto
    {
        public Guid Id { get; set; }
        public DayOfWeek Day { get; set; }
        public int OpeningHour { get; set; }
        public int OpeningMinute { get; set; }
        public int OpenForMinutes { get; set; }
        public bool CollectionHours { get; set; }
        public bool DeliveryHours { get; set; }
        public TimeSpan OpeningTime => new(0, OpeningHour, OpeningMinute, 0);
        public TimeSpan ClosingTime => OpeningTime + TimeSpan.FromMinutes(OpenForMinutes);
        /// <summary>
        /// For example 22:30 for 120 minutes makes ClosingTime 1470 minutes, not below 1440, so the
        /// closing day label uses Day.GetNextDay() and the time shows 00:30.
        /// </summary>
        public string Text => $"{Day.ToString().Substring(0,3)} {OpeningHour:00}:{OpeningMinute:00} - {(ClosingTime.TotalMinutes < 1440 ? Day : Day.GetNextDay()).ToString().Substring(0,3)} {ClosingTime.Hours:00}:{ClosingTime.Minutes:00}";
    }
}
