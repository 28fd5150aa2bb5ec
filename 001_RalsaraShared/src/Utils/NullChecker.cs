/*
 * Two predicates that test whether a value is null or not null.
 */
namespace Ralsara.Shared.Utils;

public static class NullChecker
{
    public static bool IsNull(object? value) => value == null;

    public static bool IsNotNull(object? value) => value != null;
}
