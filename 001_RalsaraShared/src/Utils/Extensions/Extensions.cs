using System.Collections.ObjectModel;
using System.Globalization;
using Microsoft.Extensions.Logging;

namespace Ralsara.Shared.Utils.Extensions;

public static class Extensions
{
    private static readonly CultureInfo UK = CultureInfo.GetCultureInfo("en-GB");

    public static void LogError(this ILogger logger, Exception ex) => logger.LogError(ex, "{Message}", ex.Message);

    public static DayOfWeek GetNextDay(this DayOfWeek day) => (DayOfWeek)(((int)day + 1) % 7);

    public static string AsPound(this decimal value) => value.ToString("C", UK);

    public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source) => new(source);
}
