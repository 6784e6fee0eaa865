/*
 * Static entry points that forward coordinate conversions to ProjEngine, whose static engines are
 * set only when a ProjEngine is constructed, so one must exist before any call here. The two
 * overloads that return result objects check for null systems first and, when either is null,
 * return a new result without converting. The bool overloads forward directly and leave those
 * checks to the engine.
 */
namespace LORDATIX.GeoFramework
{
	public class Projection
	{
		public Projection()
		{

		}

		/// <summary>
		/// The target system is set on the result even when conversion failed, replacing whatever
		/// the engine left there.
		/// </summary>
		public static ScalarResult ScalarConversion(double afX, double afY, SpatialReferenceSystem aoSourceProjection, SpatialReferenceSystem aoTargetProjection)
		{
			ScalarResult loXYCoord;

			if (aoSourceProjection != null && aoTargetProjection != null)
			{
				loXYCoord = ProjEngine.ConvertScalar(afX, afY, aoSourceProjection, aoTargetProjection);
				loXYCoord.SpatialReference = aoTargetProjection;
			}
			else
			{
				loXYCoord = new ScalarResult();
			}

			return loXYCoord;
		}

		public static ArrayResult ArrayConversion(double[] afX, double[] afY, SpatialReferenceSystem aoSourceProjection, SpatialReferenceSystem aoTargetProjection)
		{
			return ArrayConversion(afX, afY, afX.Length, aoSourceProjection, aoTargetProjection);
		}

		/// <summary>
		/// With a null system no conversion runs, and the parameterless ArrayResult is returned
		/// rather than one sized to aLength.
		/// </summary>
		public static ArrayResult ArrayConversion(double[] afX, double[] afY, int aLength, SpatialReferenceSystem aoSourceProjection, SpatialReferenceSystem aoTargetProjection)
		{
			ArrayResult loXYCoords;

			if (aoSourceProjection != null && aoTargetProjection != null)
			{
				loXYCoords = ProjEngine.ConvertArray(afX, afY, aLength, aoSourceProjection, aoTargetProjection);
			}
			else
			{
				loXYCoords = new ArrayResult();
			}

			return loXYCoords;
		}

		public static bool ConvertArray(SpatialReferenceSystem aoSourceSRS, SpatialReferenceSystem aoTargetSRS, double[] afX, double[] afY)
		{
			return ProjEngine.ConvertArray(aoSourceSRS, aoTargetSRS, 0, afX, afY, afX.Length);
		}

		public static bool ConvertArray(SpatialReferenceSystem aoSourceSRS, SpatialReferenceSystem aoTargetSRS, double[] afX, double[] afY, int aiNumPoints)
		{
			return ProjEngine.ConvertArray(aoSourceSRS, aoTargetSRS, 0, afX, afY, aiNumPoints);
		}

		public static bool ConvertArray(SpatialReferenceSystem aoSourceSRS, SpatialReferenceSystem aoTargetSRS, int aStartIndex, int aStopIndex, double[] afX, double[] afY)
		{
			// The stop index passes through as inclusive, and ProjEngine turns it into a point
			// count.
			return ProjEngine.ConvertArray(aoSourceSRS, aoTargetSRS, aStartIndex, aStopIndex, afX, afY);
		}

		public static bool ConvertArray(SpatialReferenceSystem aoSourceSRS, SpatialReferenceSystem aoTargetSRS, int aStartIndex, double[] afX, double[] afY, int aNumPoints)
		{
			return ProjEngine.ConvertArray(aoSourceSRS, aoTargetSRS, aStartIndex, afX, afY, aNumPoints);
		}
	}
}
