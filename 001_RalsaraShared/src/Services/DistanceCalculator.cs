namespace Ralsara.Shared.Services;

public static class DistanceCalculator
{
    /// <summary>
    /// Mean Earth radius. One degree of arc is about 69.1 miles.
    /// </summary>
    private const double EarthRadiusMiles = 3958.8;

    /// <summary>Great-circle (haversine) distance in miles between two coordinates in degrees.</summary>
    public static double CalculateMiles(double latitude1, double longitude1, double latitude2, double longitude2)
    {
        static double Radians(double degrees) => degrees * Math.PI / 180;
        var dLat = Radians(latitude2 - latitude1);
        var dLon = Radians(longitude2 - longitude1);
        var a = Math.Pow(Math.Sin(dLat / 2), 2)
              + Math.Cos(Radians(latitude1)) * Math.Cos(Radians(latitude2)) * Math.Pow(Math.Sin(dLon / 2), 2);
        return 2 * EarthRadiusMiles * Math.Asin(Math.Sqrt(a));
    }
}
