using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace LORDATIX.GeoFramework
{
	/// <summary>
	/// Routes conversions to PROJ 6 or the current PROJ. The engines are static, so a new instance
	/// replaces them for every caller and disposing any instance disposes the shared ones.
	/// </summary>
	public sealed class ProjEngine : IDisposable
	{
		#region Static variables

		private static Proj6 _proj6 = null;
		private static ProjCurrent _projCurrent = null;
		/// <summary>
		/// Keys like "EPSG:4326"; any conversion whose source or target is listed goes to PROJ 6.
		/// </summary>
		private static HashSet<string> Proj6SpatialReferences { get; } = new HashSet<string>();

		#endregion

		private enum PJ_Direction
		{
			Forward = 1,
			Identity = 0,
			Inverse = -1
		}

		#region Instance Life Cycle

		/// <summary>
		/// Initializes a new instance of the <see cref="ProjEngine"/> class.
		/// Data path will be assumed based on the Assembly location.
		/// </summary>
		public ProjEngine() : this(false) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="ProjEngine" /> class using the path to the folder containing PROJ files.
		/// </summary>
		/// <param name="path">The path which contains files for Proj.</param>
		public ProjEngine(string path) : this(false, path) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="ProjEngine"/> class.
		/// Data path will be assumed based on the Assembly location.
		/// </summary>
		public ProjEngine(bool allowProj6) : this(allowProj6, Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="ProjEngine" /> class using the path to the folder containing PROJ files.
		/// </summary>
		/// <param name="path">The path which contains files for Proj.</param>
		public ProjEngine(bool allowProj6, string path)
		{
			// Assigns the shared static engine, disposing the engines it replaces.
			_projCurrent?.Dispose();
			_proj6?.Dispose();
			_projCurrent = new ProjCurrent(path);
			if (allowProj6)
			{
				// PROJ 6 reads its data from a "proj6" subfolder of the given path.
				_proj6 = new Proj6(Path.Combine(path, "proj6"));
			}
			else
			{
				// Without a PROJ 6 engine, the registered systems go back to the current PROJ.
				_proj6 = null;
				Proj6SpatialReferences.Clear();
			}
		}

		#endregion

		#region IDisposable Support

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private bool disposedValue;

		/// <summary>
		/// Cleans up allocated memory.
		/// </summary>
		/// <param name="disposing">Set to <see langword="true"/> to release the PROJ engines.</param>
		private void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
					// Full Cleanup
					_proj6?.Dispose();
					_projCurrent.Dispose();
				}

				disposedValue = true;
			}
		}

		#endregion

		#region static methods

		/// <summary>
		/// Ignored unless a PROJ 6 engine exists, so routing never targets a null _proj6.
		/// </summary>
		public static void AddSpatialReferenceForProj6(string authority, int wkid)
		{
			if (_proj6 != null)
			{
				_ = Proj6SpatialReferences.Add(CreateKey(authority, wkid));
			}
		}

		/// <summary>
		/// Throws NullReferenceException for a null system, so routing needs non-null systems even
		/// though the engines accept null.
		/// </summary>
		private static string CreateKey(SpatialReferenceSystem spatialReference)
		{
			return CreateKey(
				authority: spatialReference.Authority,
				wkid: spatialReference.WellKnownID);
		}

		private static string CreateKey(string authority, int wkid)
		{
			return $"{authority}:{wkid}";
		}

		#region Array Conversions

		public static ArrayResult ConvertArray(double[] afX, double[] afY, SpatialReferenceSystem aoSourceSRS, SpatialReferenceSystem aoTargetSRS)
		{
			return ConvertArray(afX, afY, afX.Length, aoSourceSRS, aoTargetSRS);
		}

		public static ArrayResult ConvertArray(double[] afX, double[] afY, int aiLength, SpatialReferenceSystem aoSourceSRS, SpatialReferenceSystem aoTargetSRS)
		{
			ArrayResult arrayResult;

			if (Proj6SpatialReferences.Contains(CreateKey(aoSourceSRS)) || Proj6SpatialReferences.Contains(CreateKey(aoTargetSRS)))
			{
				arrayResult = _proj6.ConvertArray(afX, afY, aiLength, aoSourceSRS, aoTargetSRS);
			}
			else
			{
				arrayResult = _projCurrent.ConvertArray(afX, afY, aiLength, aoSourceSRS, aoTargetSRS);
			}
			return arrayResult;
		}

		public static bool ConvertArray(SpatialReferenceSystem aoSourceSRS, SpatialReferenceSystem aoTargetSRS, double[] afX, double[] afY)
		{
			return ConvertArray(aoSourceSRS, aoTargetSRS, 0, afX, afY, afX.Length);
		}

		public static bool ConvertArray(SpatialReferenceSystem aoSourceSRS, SpatialReferenceSystem aoTargetSRS, double[] afX, double[] afY, int aiNumPoints)
		{
			return ConvertArray(aoSourceSRS, aoTargetSRS, 0, afX, afY, aiNumPoints);
		}

		public static bool ConvertArray(SpatialReferenceSystem aoSourceSRS, SpatialReferenceSystem aoTargetSRS, int aStartIndex, int aStopIndex, double[] afX, double[] afY)
		{
			// The stop index is inclusive: start 2, stop 5 gives 4 points.
			int liPointCount = 1 + aStopIndex - aStartIndex;
			return ConvertArray(aoSourceSRS, aoTargetSRS, aStartIndex, afX, afY, liPointCount);
		}

		public static bool ConvertArray(SpatialReferenceSystem aoSourceSRS, SpatialReferenceSystem aoTargetSRS, int aStartIndex, double[] afX, double[] afY, int aNumPoints)
		{
			bool lbTransformed;

			if (Proj6SpatialReferences.Contains(CreateKey(aoSourceSRS)) || Proj6SpatialReferences.Contains(CreateKey(aoTargetSRS)))
			{
				lbTransformed = _proj6.ConvertArray(aoSourceSRS, aoTargetSRS, aStartIndex, afX, afY, aNumPoints);
			}
			else
			{
				lbTransformed = _projCurrent.ConvertArray(aoSourceSRS, aoTargetSRS, aStartIndex, afX, afY, aNumPoints);
			}
			return lbTransformed;
		}

		#endregion

		#region Scalar Conversion

		public static bool ConvertScalar(SpatialReferenceSystem aoSourceSRS, SpatialReferenceSystem aoTargetSRS, ref double afX, ref double afY)
		{
			bool lbConverted;

			if (Proj6SpatialReferences.Contains(CreateKey(aoSourceSRS)) || Proj6SpatialReferences.Contains(CreateKey(aoTargetSRS)))
			{
				lbConverted = _proj6.ConvertScalar(aoSourceSRS, aoTargetSRS, ref afX, ref afY);
			}
			else
			{
				lbConverted = _projCurrent.ConvertScalar(aoSourceSRS, aoTargetSRS, ref afX, ref afY);
			}
			return lbConverted;
		}

		public static ScalarResult ConvertScalar(double afX, double afY, SpatialReferenceSystem aoSourceProjection, SpatialReferenceSystem aoTargetProjection)
		{
			ScalarResult scalarResult;

			if (Proj6SpatialReferences.Contains(CreateKey(aoSourceProjection)) || Proj6SpatialReferences.Contains(CreateKey(aoTargetProjection)))
			{
				scalarResult = _proj6.ConvertScalar(afX, afY, aoSourceProjection, aoTargetProjection);
			}
			else
			{
				scalarResult = _projCurrent.ConvertScalar(afX, afY, aoSourceProjection, aoTargetProjection);
			}
			return scalarResult;
		}

		#endregion

		#region Threshold Logging

		public static void SetLogLevel(ProjLogLevel level)
		{
			_projCurrent.SetLogLevel(level);
		}

		#endregion
		#endregion
	}
}
