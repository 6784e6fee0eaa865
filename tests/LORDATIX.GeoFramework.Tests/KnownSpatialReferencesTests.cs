/*
 * Checks the KnownSpatialReferences catalog: the size of each zone list, lookups from a coordinate
 * or zone number to a system, Find mapping an authority and code or a PROJ4 string to a shared
 * catalog instance, and ContainsMatch with and without unit comparison. Each lookup that finds
 * nothing is expected to return null rather than throw.
 */
using LORDATIX.Units;
using Xunit;

namespace LORDATIX.GeoFramework.Tests
{
	public class KnownSpatialReferencesTests
	{
		/// <summary>
		/// Compares only authority and well-known ID, not the friendly name or the unit of the
		/// system found.
		/// </summary>
		private static void AssertSystem(string authority, int wellKnownID, SpatialReferenceSystem system)
		{
			Assert.NotNull(system);
			Assert.Equal(authority, system.Authority);
			Assert.Equal(wellKnownID, system.WellKnownID);
		}

		[Fact]
		public void ZoneListsAreLoadedFromTheTables()
		{
			// The counts are exact, so adding or removing any entry from one of these lists breaks
			// this test.
			Assert.Equal(120, KnownSpatialReferences.UTMZones.Count);
			Assert.Equal(124, KnownSpatialReferences.StatePlaneZones.Count);
			Assert.Equal(94, KnownSpatialReferences.MinnesotaZones.Count);
			Assert.Equal(39, KnownSpatialReferences.OregonZones.Count);
			Assert.Equal(11, KnownSpatialReferences.AustraliaZones.Count);
			Assert.Equal("NAD83(2011) / Oregon Baker zone (m)", KnownSpatialReferences.OregonZones[0].ToString());
		}

		[Fact]
		public void UtmZoneFromLatLong()
		{
			AssertSystem("EPSG", 32615, KnownSpatialReferences.UtmZoneFromLatLong(45, -93));
			// A negative latitude gives a code from the 327xx series, while the northern point
			// above gives one from the 326xx series.
			AssertSystem("EPSG", 32756, KnownSpatialReferences.UtmZoneFromLatLong(-33.9, 151.2));
			Assert.Equal("WGS 84 / UTM zone 15N", KnownSpatialReferences.UtmZoneFromLatLong(45, -93).ToString());
			// Longitude 181 has no zone, so the lookup returns null.
			Assert.Null(KnownSpatialReferences.UtmZoneFromLatLong(45, 181));
		}

		[Fact]
		public void FromUTMZoneIDSearchesSouthForAnUndefinedHemisphere()
		{
			// An Undefined hemisphere still finds zone 1 and returns the 327xx entry, the same
			// series the southern point above gets.
			AssertSystem("EPSG", 32701, KnownSpatialReferences.FromUTMZoneID(1, eHemisphere.Undefined));
		}

		[Fact]
		public void FromStatePlaneZoneID()
		{
			AssertSystem("EPSG", 26993, KnownSpatialReferences.FromStatePlaneZoneID(2203));
			Assert.Null(KnownSpatialReferences.FromStatePlaneZoneID(9999));
		}

		[Fact]
		public void FromMinnesotaZoneID()
		{
			AssertSystem("ESRI", 103600, KnownSpatialReferences.FromMinnesotaZoneID(1));
			Assert.Null(KnownSpatialReferences.FromMinnesotaZoneID(95));
		}

		[Fact]
		public void FindFollowsTheConversionsToTheKnownNodes()
		{
			// Find returns the catalog's own GRS80 instance, whose WellKnownID is 4019, so a
			// lookup of EPSG 4326 ends on a node with a different ID.
			Assert.Same(KnownSpatialReferences.GRS80, KnownSpatialReferences.Find("EPSG", 4326));
			Assert.Same(KnownSpatialReferences.GRS80, KnownSpatialReferences.Find("PROJ4", "+proj=longlat +datum=WGS84 +no_defs"));
			Assert.Same(KnownSpatialReferences.WebMercator, KnownSpatialReferences.Find("ESRI", 102100));
			Assert.Contains(KnownSpatialReferences.Find("EPSG", 28355), KnownSpatialReferences.AustraliaZones);
			Assert.Null(KnownSpatialReferences.Find("EPSG", 999999));
		}

		[Fact]
		public void ContainsMatchComparesTheUnitOnlyWhenAsked()
		{
			// Copies zone 15N with its unit set to Degree, so the copy differs from the catalog
			// entry only in its unit.
			SpatialReferenceSystem utm15Degrees = new SpatialReferenceSystem(KnownSpatialReferences.UtmZoneFromLatLong(45, -93), eUnit.Degree);

			Assert.True(KnownSpatialReferences.ContainsMatch(KnownSpatialReferences.UTMZones, utm15Degrees, false));
			// With unit comparison on, the copy matches no UTM entry, so none of those entries has
			// the unit Degree.
			Assert.False(KnownSpatialReferences.ContainsMatch(KnownSpatialReferences.UTMZones, utm15Degrees, true));
		}
	}
}
