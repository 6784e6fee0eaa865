using System;
using System.Globalization;
using LORDATIX.GeoFramework;

// Converts a WGS 84 longitude and latitude into its UTM zone: dotnet run --project example -- -93 45
double longitude = double.Parse(args[0], CultureInfo.InvariantCulture);
double latitude = double.Parse(args[1], CultureInfo.InvariantCulture);

using (new ProjEngine())
{
	SpatialReferenceSystem zone = KnownSpatialReferences.UtmZoneFromLatLong(latitude, longitude);
	ScalarResult result = Projection.ScalarConversion(longitude, latitude, new SpatialReferenceSystem("EPSG", 4326), zone);

	Console.WriteLine(zone);
	Console.WriteLine(result.Result);
	Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:F1} {1:F1}", result.X, result.Y));
}
