/*
 * Holds one converted X/Y pair with its outcome, any exception raised, and the spatial reference
 * used.
 */
using System;

namespace LORDATIX.GeoFramework
{
	public struct ScalarResult
	{
		public double X { get; set; }
		public double Y { get; set; }
		public eConversionResult Result { get; set; }
		public Exception Exception { get; set; }
		public SpatialReferenceSystem SpatialReference { get; set; }
	}
}
