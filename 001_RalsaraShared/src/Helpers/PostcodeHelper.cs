/*
 * Normalizes a comma-separated postcode list, returning an empty string for null or blank input.
 */
namespace Ralsara.Shared.Helpers;

public static class PostcodeHelper
{
    public static string Clean(string postcodes)
    {
        var response = "";

        if (string.IsNullOrWhiteSpace(postcodes))
            return response;

        var segments = postcodes.Split(",");

        foreach (var code in segments)
        {
            if (string.IsNullOrWhiteSpace(code))
                continue;

            // Each non-blank segment is upper-cased and trimmed while its inner spaces stay, so "
            // ab1 2cd,,ef3 " becomes "AB1 2CD,EF3".
            response += code.ToUpper().Trim() + ",";
        }

        response = response.TrimEnd(',');

        return response;
    }
}
