/*
 * Holds the fixed route strings for the API base path and its infrastructure controller.
 */
namespace Ralsara.Shared.ApiUtils;

public static class ApiRoutes
{
    public const string ApiRouteTemplate = "api";
    public const string ApiUri = "api/";

    public const string InfrastructureControllerRoute = "api/infrastructure";
}
