/*
 * Runs real PROJ conversions between WGS 84 and UTM zone 15N, starting from longitude -93 and
 * latitude 45. It goes through the static ProjEngine and Projection calls, through ProjCurrent and
 * Proj6 used directly, and through the Minnesota county substitutions. Every conversion happens
 * inside the using block of an open engine, and the expected easting 500000 and northing 4982950.4
 * are checked within 0.1. A failed conversion shows up as a Failed result or a false return, never
 * as an exception.
 */
using System.IO;
using Xunit;

namespace LORDATIX.GeoFramework.Tests
{
	/// <summary>
	/// The PROJ engines are static and shared, so these tests run one after another.
	/// </summary>
	[Collection(nameof(ProjEngine))]
	public class ProjEngineTests
	{
		/// <summary>
		/// The files the engines read, proj.db and a proj6 subfolder, are expected beside the test
		/// assembly.
		/// </summary>
		private static readonly string DataFolder = Path.GetDirectoryName(typeof(ProjEngine).Assembly.Location);
		private static readonly SpatialReferenceSystem Wgs84 = new SpatialReferenceSystem("EPSG", 4326);
		private static readonly SpatialReferenceSystem Utm15N = new SpatialReferenceSystem("EPSG", 32615);

		private static void AssertUtm15N(double x, double y)
		{
			Assert.Equal(500000, x, 0.1);
			Assert.Equal(4982950.4, y, 0.1);
		}

		[Fact]
		public void ConvertsOnePoint()
		{
			using (new ProjEngine())
			{
				ScalarResult result = Projection.ScalarConversion(-93, 45, Wgs84, Utm15N);
				Assert.Equal(eConversionResult.Success, result.Result);
				// The result holds the very target instance that was passed in.
				Assert.Same(Utm15N, result.SpatialReference);
				AssertUtm15N(result.X, result.Y);

				double x = -93, y = 45;
				// The ref form overwrites x and y in place and reports success as a bool.
				Assert.True(ProjEngine.ConvertScalar(Wgs84, Utm15N, ref x, ref y));
				AssertUtm15N(x, y);

				// An unknown EPSG code gives Failed instead of throwing.
				Assert.Equal(eConversionResult.Failed, Projection.ScalarConversion(-93, 45, Wgs84, new SpatialReferenceSystem("EPSG", 999999)).Result);

				// A null target also gives Failed, and the result then has no spatial reference.
				ScalarResult noTarget = Projection.ScalarConversion(-93, 45, Wgs84, null);
				Assert.Equal(eConversionResult.Failed, noTarget.Result);
				Assert.Null(noTarget.SpatialReference);
			}
		}

		[Fact]
		public void ArrayConversionReturnsConvertedCopies()
		{
			double[] x = { -93, -93 }, y = { 45, 45 };
			using (new ProjEngine())
			{
				// ArrayConversion returns new arrays, and the assertions below show that the input
				// arrays still hold -93 and 45.
				ArrayResult result = Projection.ArrayConversion(x, y, Wgs84, Utm15N);

				Assert.Equal(eConversionResult.Success, result.Result);
				Assert.Equal(2, result.Length);
				AssertUtm15N(result.X[1], result.Y[1]);
				Assert.Equal(new double[] { -93, -93 }, x);
				Assert.Equal(new double[] { 45, 45 }, y);
			}
		}

		[Fact]
		public void ConvertArrayInPlaceConvertsOnlyTheRange()
		{
			using (new ProjEngine())
			{
				double[] x = { -93, -93, -93, -93 }, y = { 45, 45, 45, 45 };
				// A count of 2 converts indexes 0 and 1 only, so index 2 keeps -93.
				Assert.True(Projection.ConvertArray(Wgs84, Utm15N, x, y, 2));
				AssertUtm15N(x[1], y[1]);
				Assert.Equal(-93, x[2]);

				x = new double[] { -93, -93, -93, -93 };
				y = new double[] { 45, 45, 45, 45 };
				// Start 1 and count 2 convert indexes 1 and 2 and leave indexes 0 and 3 as they
				// were.
				Assert.True(Projection.ConvertArray(Wgs84, Utm15N, 1, x, y, 2));
				Assert.Equal((-93, 45), (x[0], y[0]));
				AssertUtm15N(x[2], y[2]);
				Assert.Equal((-93, 45), (x[3], y[3]));

				x = new double[] { -93, -93, -93, -93 };
				y = new double[] { 45, 45, 45, 45 };
				// The overload that takes the two numbers before the arrays converts the same
				// indexes 1 and 2 here.
				Assert.True(Projection.ConvertArray(Wgs84, Utm15N, 1, 2, x, y));
				Assert.Equal((-93, 45), (x[0], y[0]));
				AssertUtm15N(x[1], y[1]);
				AssertUtm15N(x[2], y[2]);
				Assert.Equal((-93, 45), (x[3], y[3]));
			}
		}

		[Fact]
		public void MinnesotaCountiesAreRoutedToProj6()
		{
			SpatialReferenceSystem aitkin = new SpatialReferenceSystem("ESRI", 103600);
			SpatialReferenceSystem aitkinFeet = new SpatialReferenceSystem("ESRI", 103700);
			SpatialReferenceSystem benton = new SpatialReferenceSystem("ESRI", 103608);

			// Unlike the parameterless engine further down, this engine is built with true, and
			// the county substitutions are registered inside its block, after it starts.
			using (new ProjEngine(true))
			{
				ProjHelpers.AddMinnesotaCountySubstitutions();
				ScalarResult result = Projection.ScalarConversion(-93.5, 46.5, Wgs84, aitkin);
				Assert.Equal(eConversionResult.Success, result.Result);
				// Converting the result on from 103600 to 103700 checks a conversion between two
				// county systems, not only one from WGS 84.
				Assert.Equal(eConversionResult.Success, Projection.ScalarConversion(result.X, result.Y, aitkin, aitkinFeet).Result);
			}

			// PROJ 6 reads its data from the "proj6" subfolder, which this folder lacks.
			string folder = Path.Combine(Path.GetTempPath(), "GeoFrameworkWithoutProj6");
			Directory.CreateDirectory(folder);
			// Overwrite is on so that a folder left from an earlier run does not make the copy
			// throw, and CreateDirectory above leaves an existing folder as it is.
			File.Copy(Path.Combine(DataFolder, "proj.db"), Path.Combine(folder, "proj.db"), true);
			using (new ProjEngine(true, folder))
			{
				ProjHelpers.AddMinnesotaCountySubstitutions();
				// With the proj6 data missing, Aitkin fails while Benton still converts, so the
				// substitutions do not treat the two counties the same way.
				Assert.Equal(eConversionResult.Failed, Projection.ScalarConversion(-93.5, 46.5, Wgs84, aitkin).Result);
				Assert.Equal(eConversionResult.Success, Projection.ScalarConversion(-93.5, 46.5, Wgs84, benton).Result);
			}

			// An engine without PROJ 6 sends the registered systems back to the current PROJ.
			using (new ProjEngine())
			{
				// Aitkin converts here even though AddMinnesotaCountySubstitutions is not called
				// in this block.
				Assert.Equal(eConversionResult.Success, Projection.ScalarConversion(-93.5, 46.5, Wgs84, aitkin).Result);
			}
		}

		[Fact]
		public void SubstitutedPairsRunTheSubstitute()
		{
			SpatialReferenceSystem utm16N = new SpatialReferenceSystem("EPSG", 32616);

			// ProjCurrent is used directly, without ProjEngine, and is given the folder that holds
			// proj.db.
			using (ProjCurrent proj = new ProjCurrent(DataFolder))
			{
				// Registers that a request from WGS 84 to EPSG 32616 runs with 32615 as the
				// target, so the zone 16 request returns the zone 15 coordinates checked next.
				proj.SubstituteTarget("EPSG", 4326, "EPSG", 32616, "EPSG", 32615);
				ScalarResult result = proj.ConvertScalar(-93, 45, Wgs84, utm16N);
				AssertUtm15N(result.X, result.Y);

				// The source form works the other way: a point given in 32616 is read as 32615, so
				// the zone 15 coordinates come back as -93 and 45.
				proj.SubstituteSource("EPSG", 32616, "EPSG", 4326, "EPSG", 32615);
				result = proj.ConvertScalar(500000, 4982950.4, utm16N, Wgs84);
				Assert.Equal(-93, result.X, 1e-6);
				Assert.Equal(45, result.Y, 1e-6);
			}

			// Proj6 is built from the proj6 subfolder and must apply the same two substitutions.
			using (Proj6 proj = new Proj6(Path.Combine(DataFolder, "proj6")))
			{
				proj.SubstituteTarget("EPSG", 4326, "EPSG", 32616, "EPSG", 32615);
				ScalarResult result = proj.ConvertScalar(-93, 45, Wgs84, utm16N);
				AssertUtm15N(result.X, result.Y);

				proj.SubstituteSource("EPSG", 32616, "EPSG", 4326, "EPSG", 32615);
				result = proj.ConvertScalar(500000, 4982950.4, utm16N, Wgs84);
				Assert.Equal(-93, result.X, 1e-6);
			}
		}

		[Fact]
		public void EngineWithDataFolderConvertsAndWorksAgainAfterDispose()
		{
			// A second engine built from the data folder converts again after the first has been
			// disposed, so disposing one engine does not stop a later one from working.
			using (new ProjEngine(DataFolder))
			{
				// The log level is set while an engine is open, and the conversion after it still
				// succeeds.
				ProjEngine.SetLogLevel(ProjLogLevel.Error);
				ScalarResult result = Projection.ScalarConversion(-93, 45, Wgs84, Utm15N);
				AssertUtm15N(result.X, result.Y);
			}

			using (new ProjEngine(DataFolder))
			{
				ScalarResult result = Projection.ScalarConversion(-93, 45, Wgs84, Utm15N);
				AssertUtm15N(result.X, result.Y);
			}
		}
	}
}
