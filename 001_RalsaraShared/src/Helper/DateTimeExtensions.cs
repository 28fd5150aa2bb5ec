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
    private const int year = 2000;
    private const int month = 1;
    private const int day = 1;
}
