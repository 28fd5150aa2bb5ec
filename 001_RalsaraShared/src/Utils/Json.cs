/*
 * Deep-copies a value by serializing and then deserializing it with web defaults. On failure it
 * returns a failed Result holding the exception message instead of throwing.
 */
using System.Text.Json;

namespace Ralsara.Shared.Utils;

public static class Json
{
    public static readonly JsonSerializerOptions Options = new(JsonSerializerDefaults.Web);

    public static Result<T> Clone<T>(T source)
    {
        try {
            return Result<T>.OkData(JsonSerializer.Deserialize<T>(JsonSerializer.Serialize(source, Options), Options)!);
        }
        catch (Exception ex) {
            return Result<T>.FailMessage(ex.Message);
        }
    }
}
