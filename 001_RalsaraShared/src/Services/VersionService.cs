/*
 * Exposes the application version as a fixed string literal.
 */
namespace Ralsara.Shared.Services;

public static class VersionService
{
  public static string AppVersion { get { return "1.0.241015.5"; } }
}
