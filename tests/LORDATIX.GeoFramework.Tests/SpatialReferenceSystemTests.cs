/*
 * Checks how SpatialReferenceSystem instances compare: Matches goes by well-known ID, or by the
 * parameter string when the ID is 0, ignores case in authority and parameters, and compares units
 * only when asked, while Equals tells systems apart by unit. It also checks sort order through
 * CompareTo and what the copy constructor keeps.
 */
using System.Collections.Generic;
using LORDATIX.Units;
using Xunit;

namespace LORDATIX.GeoFramework.Tests
{
	public class SpatialReferenceSystemTests
	{
		[Fact]
		public void MatchesByWellKnownIdWithAuthorityIgnoringCase()
		{
			SpatialReferenceSystem epsg4326 = new SpatialReferenceSystem("EPSG", 4326);

			// Case in the authority is ignored, but a different ID, or a different authority with
			// the same number, fails.
			Assert.True(epsg4326.Matches(new SpatialReferenceSystem("epsg", 4326), true));
			Assert.False(epsg4326.Matches(new SpatialReferenceSystem("EPSG", 4269), true));
			Assert.False(epsg4326.Matches(new SpatialReferenceSystem("ESRI", 4326), true));
		}

		[Fact]
		public void MatchesByParametersWhenIdIsZero()
		{
			SpatialReferenceSystem longLat = new SpatialReferenceSystem("PROJ4", "+proj=longlat +datum=WGS84");

			// With an ID of 0, the parameter strings are compared ignoring case.
			Assert.True(longLat.Matches(new SpatialReferenceSystem("proj4", "+PROJ=LONGLAT +DATUM=WGS84"), true));
			Assert.False(longLat.Matches(new SpatialReferenceSystem("PROJ4", "+proj=merc"), true));
		}

		[Fact]
		public void UnitIsComparedOnlyWhenAsked()
		{
			SpatialReferenceSystem undefinedUnit = new SpatialReferenceSystem(KnownSpatialReferences.GRS80, eUnit.Undefined);

			// Equals sees the unit difference that Matches ignores when passed false.
			Assert.False(KnownSpatialReferences.GRS80.Equals(undefinedUnit));
			Assert.True(KnownSpatialReferences.GRS80.Matches(undefinedUnit, false));
		}

		[Fact]
		public void ZeroIdWithEmptyParametersOrNullNeverMatches()
		{
			SpatialReferenceSystem empty = new SpatialReferenceSystem("EPSG", 0);

			// An ID of 0 with no parameters fails even against itself, so such a system matches
			// nothing.
			Assert.False(empty.Matches(empty, false));
			Assert.False(KnownSpatialReferences.GRS80.Matches(null, false));
			// Equals given a null object returns false rather than throwing.
			Assert.False(KnownSpatialReferences.GRS80.Equals((object)null));
		}

		[Fact]
		public void CompareToOrdersByFriendlyName()
		{
			List<SpatialReferenceSystem> systems = new List<SpatialReferenceSystem> { KnownSpatialReferences.WebMercator, KnownSpatialReferences.NAD83, KnownSpatialReferences.GRS80 };
			// List.Sort uses CompareTo, and the expected order is GRS80, NAD83, WebMercator.
			systems.Sort();

			Assert.Equal(new[] { KnownSpatialReferences.GRS80, KnownSpatialReferences.NAD83, KnownSpatialReferences.WebMercator }, systems);
			// The non-generic CompareTo(object) agrees with the generic order.
			Assert.True(KnownSpatialReferences.NAD83.CompareTo((object)KnownSpatialReferences.GRS80) > 0);
		}

		[Fact]
		public void CopyKeepsIdentityAndIsGeographicWithTheNewUnit()
		{
			SpatialReferenceSystem copy = new SpatialReferenceSystem(KnownSpatialReferences.GRS80, eUnit.Undefined);

			Assert.Equal("EPSG", copy.Authority);
			// The copy keeps GRS80's ID of 4019, along with its authority and name.
			Assert.Equal(4019, copy.WellKnownID);
			Assert.Equal(KnownSpatialReferences.GRS80.ToString(), copy.ToString());
			Assert.Equal(eUnit.Undefined, copy.Unit);
			// IsGeographic stays true after the unit changes to Undefined.
			Assert.True(copy.IsGeographic);
		}
	}
}
