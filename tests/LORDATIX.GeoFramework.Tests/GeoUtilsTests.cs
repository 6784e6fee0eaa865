/*
 * Checks the GeoUtils helpers against hand-picked inputs: inclusive latitude and longitude ranges,
 * two validators that can only set a result to Failed, the hemisphere and UTM zone taken from one
 * value or from the average of an array or segment, and parsing of space-separated degrees,
 * minutes and seconds. The float and int overloads run against the same edges as the double ones.
 */
using System;
using Xunit;

namespace LORDATIX.GeoFramework.Tests
{
	public class GeoUtilsTests
	{
		[Fact]
		public void LatitudeAndLongitudeRangesIncludeTheirEdges()
		{
			Assert.True(GeoUtils.IsValidLatitude(-90.0) && GeoUtils.IsValidLatitude(90.0));
			// Values only 0.001 past ±90 fail, so the bounds are inclusive with no tolerance
			// beyond them.
			Assert.False(GeoUtils.IsValidLatitude(90.001) || GeoUtils.IsValidLatitude(-90.001));
			Assert.True(GeoUtils.IsValidLatitude(90f) && !GeoUtils.IsValidLatitude(-91f));
			Assert.True(GeoUtils.IsValidLatitude(-90) && !GeoUtils.IsValidLatitude(91));

			Assert.True(GeoUtils.IsValidLongitude(-180.0) && GeoUtils.IsValidLongitude(180.0));
			Assert.False(GeoUtils.IsValidLongitude(180.001) || GeoUtils.IsValidLongitude(-180.001));
			Assert.True(GeoUtils.IsValidLongitude(180f) && !GeoUtils.IsValidLongitude(-181f));
			Assert.True(GeoUtils.IsValidLongitude(-180) && !GeoUtils.IsValidLongitude(181));
		}

		/// <summary>
		/// Wraps one point in an ArrayResult with a chosen starting Result, runs the validator by
		/// reference and returns the Result it leaves, so each assertion reads as one input and one
		/// outcome.
		/// </summary>
		private static eConversionResult ValidateUTM(double x, double y, eConversionResult start = eConversionResult.Success)
		{
			ArrayResult result = new ArrayResult(new[] { x }, new[] { y }) { Result = start };
			GeoUtils.ValidateUTMResult(ref result);
			return result.Result;
		}

		private static eConversionResult ValidateWebUTM(double x, double y, eConversionResult start = eConversionResult.Success)
		{
			ArrayResult result = new ArrayResult(new[] { x }, new[] { y }) { Result = start };
			GeoUtils.ValidateWebUTMResult(ref result);
			return result.Result;
		}

		[Fact]
		public void ValidateUTMResultFailsOutsideTheBand()
		{
			Assert.Equal(eConversionResult.Success, ValidateUTM(500000, 4982950.4));
			// An easting of 165999, a northing of 10000001 and a NaN easting each fail, while
			// 500000, 4982950.4 passes.
			Assert.Equal(eConversionResult.Failed, ValidateUTM(165999, 4982950.4));
			Assert.Equal(eConversionResult.Failed, ValidateUTM(500000, 10000001));
			Assert.Equal(eConversionResult.Failed, ValidateUTM(double.NaN, 4982950.4));
			// A point that would pass still reports Failed when it starts as Failed, so the
			// validator only lowers a result and never raises it.
			Assert.Equal(eConversionResult.Failed, ValidateUTM(500000, 4982950.4, eConversionResult.Failed));
		}

		[Fact]
		public void ValidateWebUTMResultFailsOutsideTheBand()
		{
			// ±20037509 passes on both axes, while 20037510 fails on either axis, and so does
			// infinity.
			Assert.Equal(eConversionResult.Success, ValidateWebUTM(-20037509, 20037509));
			Assert.Equal(eConversionResult.Failed, ValidateWebUTM(20037510, 0));
			Assert.Equal(eConversionResult.Failed, ValidateWebUTM(0, -20037510));
			Assert.Equal(eConversionResult.Failed, ValidateWebUTM(0, double.PositiveInfinity));
			Assert.Equal(eConversionResult.Failed, ValidateWebUTM(0, 0, eConversionResult.Failed));
		}

		[Fact]
		public void HemisphereFromOneLatitude()
		{
			Assert.Equal(eHemisphere.South, GeoUtils.HemisphereFromLatitude(-0.5));
			// A latitude of exactly zero counts as North.
			Assert.Equal(eHemisphere.North, GeoUtils.HemisphereFromLatitude(0.0));
			Assert.Equal(eHemisphere.South, GeoUtils.HemisphereFromLatitude(-0.5f));
			Assert.Equal(eHemisphere.North, GeoUtils.HemisphereFromLatitude(0f));
		}

		[Fact]
		public void HemisphereFromTheAverageOfSeveralLatitudes()
		{
			// 10 and -30 average to -10, giving South; 10 and -10 average to 0, giving North, as a
			// single latitude of 0 does.
			Assert.Equal(eHemisphere.South, GeoUtils.HemisphereFromLatitudes(new[] { 10.0, -30.0 }));
			Assert.Equal(eHemisphere.North, GeoUtils.HemisphereFromLatitudes(new[] { 10.0, -10.0 }));
			// Empty and null input give Undefined instead of throwing.
			Assert.Equal(eHemisphere.Undefined, GeoUtils.HemisphereFromLatitudes(Array.Empty<double>()));
			Assert.Equal(eHemisphere.Undefined, GeoUtils.HemisphereFromLatitudes((double[])null));

			// Offset 1 and count 2 pick 10 and -30, so the leading 80 is skipped and the average
			// is -10.
			Assert.Equal(eHemisphere.South, GeoUtils.HemisphereFromLatitudes(new ArraySegment<float>(new[] { 80f, 10f, -30f }, 1, 2)));
			Assert.Equal(eHemisphere.North, GeoUtils.HemisphereFromLatitudes(new ArraySegment<float>(new[] { 10f, -10f })));
			Assert.Equal(eHemisphere.Undefined, GeoUtils.HemisphereFromLatitudes(default(ArraySegment<float>)));

			Assert.Equal(eHemisphere.South, GeoUtils.HemisphereFromLatitudes(new ArraySegment<double>(new[] { 80.0, 10.0, -30.0 }, 1, 2)));
			Assert.Equal(eHemisphere.North, GeoUtils.HemisphereFromLatitudes(new ArraySegment<double>(new[] { 10.0, -10.0 })));
			// A zero-length segment at the end of the array counts as empty and gives Undefined.
			Assert.Equal(eHemisphere.Undefined, GeoUtils.HemisphereFromLatitudes(new ArraySegment<double>(new[] { -10.0 }, 1, 0)));
		}

		[Fact]
		public void UTMZoneFromOneLongitude()
		{
			Assert.Equal(1, GeoUtils.UTMZoneFromLongitude(-180));
			// Both -180 and 180 are accepted, as zones 1 and 60, and -75 falls in zone 18.
			Assert.Equal(60, GeoUtils.UTMZoneFromLongitude(180));
			Assert.Equal(18, GeoUtils.UTMZoneFromLongitude(-75));
			// A longitude past ±180 returns 0, meaning no zone.
			Assert.Equal(0, GeoUtils.UTMZoneFromLongitude(180.5));
			Assert.Equal(0, GeoUtils.UTMZoneFromLongitude(-180.5));
		}

		[Fact]
		public void UTMZoneFromTheAverageOfSeveralLongitudes()
		{
			// -100 and -86 average to -93, which falls in zone 15, the zone UtmZoneFromLatLong
			// gives for longitude -93.
			Assert.Equal(15, GeoUtils.UTMZoneFromLongitudes(new[] { -100.0, -86.0 }));
			// Empty arrays and default segments return 0, the same value as an out-of-range
			// longitude.
			Assert.Equal(0, GeoUtils.UTMZoneFromLongitudes(Array.Empty<double>()));
			Assert.Equal(15, GeoUtils.UTMZoneFromLongitudes(new ArraySegment<float>(new[] { 0f, -100f, -86f }, 1, 2)));
			Assert.Equal(0, GeoUtils.UTMZoneFromLongitudes(default(ArraySegment<float>)));
			Assert.Equal(15, GeoUtils.UTMZoneFromLongitudes(new ArraySegment<double>(new[] { 0.0, -100.0, -86.0 }, 1, 2)));
			Assert.Equal(0, GeoUtils.UTMZoneFromLongitudes(default(ArraySegment<double>)));
		}

		[Fact]
		public void DMStoDegrees()
		{
			Assert.Equal(-45.5, GeoUtils.DMStoDegrees("-45 30 0"), 9);
			// 10 + 30/60 + 36/3600 = 10 + 0.5 + 0.01 = 10.51, compared to nine decimal places.
			Assert.Equal(10.51, GeoUtils.DMStoDegrees("10 30 36"), 9);
			// A non-numeric degrees or minutes field gives NaN, not an exception.
			Assert.True(double.IsNaN(GeoUtils.DMStoDegrees("ten 30 36")));
			Assert.True(double.IsNaN(GeoUtils.DMStoDegrees("10 thirty 36")));
			// "-0 30 0" must give -0.5, so a minus sign on a zero degrees field still makes the
			// whole value negative.
			Assert.Equal(-0.5, GeoUtils.DMStoDegrees("-0 30 0"), 9);
		}
	}
}
