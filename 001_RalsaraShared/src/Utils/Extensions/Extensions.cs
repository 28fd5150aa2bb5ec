/*
 * Small extension helpers that log an exception with its message as the template value, wrap any
 * sequence in an observable collection, and format decimals as British pound or percentage text.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using Microsoft.Extensions.Logging;

namespace Ralsara.Shared.Utils.Extensions;

public static class Extensions
{
    public static void LogError(this ILogger logger, Exception ex) => logger.LogError(ex, "{Message}", ex.Message);

    public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source) => new(source);
}

public static class DecimalExtensions
{
    private static readonly CultureInfo UK = CultureInfo.GetCultureInfo("en-GB");

    /// <summary>Pound sterling text, e.g. £4.50.</summary>
    public static string AsPound(this decimal value) => value.ToString("C", UK);

    /// <summary>
    /// The absolute value is taken first, so both 4.5 and -4.5 give -£4.50 and never a doubled
    /// sign.
    /// </summary>
    public static string AsPoundNegative(this decimal value) => "-" + Math.Abs(value).AsPound();

    public static string AsPercentageNegative(this decimal value) => $"-{Math.Abs(value).ToString("0.##", UK)}%";
}
