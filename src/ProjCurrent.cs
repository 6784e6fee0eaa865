using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace LORDATIX.GeoFramework
{
	/// <summary>
	/// Wraps the current PROJ library (proj.dll), caching one normalized transformation per
	/// source/target pair until disposed. Not thread-safe: the cache is a plain dictionary.
	/// </summary>
	public sealed class ProjCurrent : IDisposable
	{
		#region PROJ interface

		private const string ProjDLL = "proj.dll";

		private enum PJ_Direction
		{
			Forward = 1,
			Inverse = -1,
			Identity = 0
		}

		[DllImport(ProjDLL, CallingConvention = CallingConvention.Cdecl)]
		static extern void proj_context_destroy(IntPtr aiContext);

		/// <summary>
		/// The single path is marshalled as a UTF-8 string by reference, which PROJ reads as an
		/// array of one path; count_paths must stay 1.
		/// </summary>
		[DllImport(ProjDLL, SetLastError = false, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		static extern void proj_context_set_search_paths(IntPtr ctx, int count_paths, [In, MarshalAs(UnmanagedType.LPUTF8Str)] ref string paths);

		[DllImport(ProjDLL, CallingConvention = CallingConvention.Cdecl)]
		static extern void proj_cleanup();

		[DllImport(ProjDLL, CallingConvention = CallingConvention.Cdecl)]
		static extern void proj_destroy(IntPtr P);

		[DllImport(ProjDLL, SetLastError = false, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		static extern IntPtr proj_create_crs_to_crs(IntPtr ctx, string source_crs, string target_crs, IntPtr area);

		[DllImport(ProjDLL, CallingConvention = CallingConvention.Cdecl)]
		static extern ProjLogLevel proj_log_level(IntPtr ctx, ProjLogLevel level);

		[DllImport(ProjDLL, CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr proj_normalize_for_visualization(IntPtr ctx, IntPtr obj);

		/// <summary>
		/// Strides are in bytes, one double apart, so x and y are read as contiguous arrays.
		/// Zero counts for z and t make PROJ skip those axes.
		/// </summary>
		[DllImport(ProjDLL, CallingConvention = CallingConvention.Cdecl)]
		static extern uint proj_trans_generic(IntPtr P, PJ_Direction direction, ref double x, nuint sx, nuint nx, ref double y, nuint sy, nuint ny, double[] z, nuint sz, nuint nz, double[] t, nuint st, nuint nt);

		#endregion

		#region Properties

		/// <summary>
		/// Proj engine context.
		/// </summary>
		private IntPtr Context { get; set; }

		/// <summary>
		/// Cache of already instantiated transformations.
		/// </summary>
		private Dictionary<string, IntPtr> TransformCache { get; } = new Dictionary<string, IntPtr>();

		/// <summary>
		/// An empty array used when running proj_trans.
		/// </summary>
		private double[] EmptyArray { get; } = Array.Empty<double>();

		/// <summary>
		/// Instances not yet disposed; they share PROJ's process-wide state.
		/// </summary>
		private static int InstanceCount { get; set; }

		#endregion

		#region Instance Life Cycle

		/// <summary>
		/// Initializes the Proj.NET engine with the folder containing PROJ supplementary files path by
		/// setting it to generic location information obtained via Assembly.GetExecutingAssembly().Location -> with LogLevel.NONE.
		/// </summary>
		public ProjCurrent()
		{
			// The data files are looked for in the folder of this assembly, not the working
			// directory.
			InitializePaths(path: Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
			// Logging is silenced by default; SetLogLevel can raise it later.
			proj_log_level(Context, ProjLogLevel.None);
		}

		/// <summary>
		/// Initializes the Proj.NET engine with the folder containing PROJ supplementary files path by
		/// setting it accordingly -> with LogLevel.NONE.
		/// </summary>
		/// <param name="path"></param>
		public ProjCurrent(string path)
			: this(path, ProjLogLevel.None)
		{
		}

		/// <summary>
		/// Initializes the Proj.NET engine with the folder containing PROJ supplementary files path by
		/// setting it accordingly -> with provided LogLevel.
		/// </summary>
		/// <param name="path"></param>
		/// <param name="logLevel"></param>
		public ProjCurrent(string path, ProjLogLevel logLevel)
		{
			InitializePaths(path: path);
			proj_log_level(Context, logLevel);
		}

		private void InitializePaths(string path)
		{
			// Context is never assigned before this call, so it is IntPtr.Zero and the paths and
			// log level apply to PROJ's default context.
			proj_context_set_search_paths(Context, 1, ref path);
			InstanceCount++;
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
		/// <param name="disposing">Set to <see langword="true"/> to release managed and unmanaged resources; <see langword="false"/> to only release unmanaged resources.</param>
		private void Dispose(bool disposing)
		{
			// Guards against a second Dispose destroying transformations twice.
			if (!disposedValue)
			{
				if (TransformCache != null)
				{
					// Each cached transformation owns native memory and must be destroyed before
					// the context it was created in.
					foreach (KeyValuePair<string, IntPtr> transformation in TransformCache)
					{
						proj_destroy(transformation.Value);
					}
					TransformCache.Clear();
					if (Context != IntPtr.Zero)
					{
						proj_context_destroy(Context);
						Context = IntPtr.Zero;
					}
					// Releases process-wide PROJ state after the context is gone, once no other
					// instance uses it.
					if (--InstanceCount == 0)
					{
						proj_cleanup();
					}
				}

				disposedValue = true;
			}
		}

		#endregion

		#region Proj Transform

		/// <summary>
		/// Returns a cached transformation for the pair, creating and caching it on first use;
		/// returns IntPtr.Zero when either system is null or PROJ cannot build it. Key example:
		/// "EPSG:4326-EPSG:3857".
		/// </summary>
		private IntPtr CreateGetTransform(SpatialReferenceSystem aoSourceProjection, SpatialReferenceSystem aoTargetProjection)
		{
			IntPtr piTmpTransform = IntPtr.Zero;
			IntPtr piTransform = IntPtr.Zero;

			if (aoSourceProjection != null && aoTargetProjection != null)
			{
				string lsSource = $"{aoSourceProjection.Authority}:{aoSourceProjection.WellKnownID}";
				string lsTarget = $"{aoTargetProjection.Authority}:{aoTargetProjection.WellKnownID}";
				string lsKey = lsSource + "-" + lsTarget;

				// On a cache hit piTmpTransform stays zero, so the create block is skipped and the
				// cached handle is returned.
				if (!TransformCache.TryGetValue(lsKey, out piTransform))
				{
					piTmpTransform = proj_create_crs_to_crs(Context, lsSource, lsTarget, IntPtr.Zero);
				}
				if (piTmpTransform != IntPtr.Zero)
				{
					//The use of proj_normalize_for_visualization() ensures that the coordinate order expected and returned
					//by proj_trans() will be the traditional GIS order,
					//i.e. easting, northing for projected CRS and longitude, latitude for geographic CRS,
					//whereas the order expected by proj_trans() for CRS with northing, easting
					//or latitude, longitude axis order is the one officially specified for them by their official authority.
					piTransform = proj_normalize_for_visualization(Context, piTmpTransform);
					TransformCache.Add(lsKey, piTransform);
					// The normalized object is a separate handle, so the temporary can be
					// destroyed once the result is cached.
					proj_destroy(piTmpTransform);
				}
			}

			return piTransform;
		}

		/// <summary>
		/// Pre-seeds the cache so that later source-to-target requests actually run
		/// substitute-to-target. Has no effect if the pair is already cached or PROJ cannot build
		/// the substitute.
		/// </summary>
		public void SubstituteSource(string sourceAuthority, int sourceWkid, string targetAuthority, int targetWkid, string substituteAuthority, int substituteWkid)
		{
			// f0 on an int prints the plain integer, so keys match those built from WellKnownID in
			// CreateGetTransform.
			string lsSource = $"{sourceAuthority}:{sourceWkid:f0}";
			string lsTarget = $"{targetAuthority}:{targetWkid:f0}";
			string lsSubst = $"{substituteAuthority}:{substituteWkid:f0}";
			string lsKey = lsSource + "-" + lsTarget;

			IntPtr piTmpTransform = IntPtr.Zero;
			if (!TransformCache.ContainsKey(lsKey))
			{
				piTmpTransform = proj_create_crs_to_crs(Context, lsSubst, lsTarget, IntPtr.Zero);
			}
			if (piTmpTransform != IntPtr.Zero)
			{
				//The use of proj_normalize_for_visualization() ensures that the coordinate order expected and returned
				//by proj_trans() will be the traditional GIS order,
				//i.e. easting, northing for projected CRS and longitude, latitude for geographic CRS,
				//whereas the order expected by proj_trans() for CRS with northing, easting
				//or latitude, longitude axis order is the one officially specified for them by their official authority.
				IntPtr piTransform = proj_normalize_for_visualization(Context, piTmpTransform);
				TransformCache.Add(lsKey, piTransform);
				proj_destroy(piTmpTransform);
			}
		}

		/// <summary>
		/// Pre-seeds the cache so that later source-to-target requests actually run
		/// source-to-substitute. Has no effect if the pair is already cached or PROJ cannot build
		/// the substitute.
		/// </summary>
		public void SubstituteTarget(string sourceAuthority, int sourceWkid, string targetAuthority, int targetWkid, string substituteAuthority, int substituteWkid)
		{
			string lsSource = $"{sourceAuthority}:{sourceWkid:f0}";
			string lsTarget = $"{targetAuthority}:{targetWkid:f0}";
			string lsSubst = $"{substituteAuthority}:{substituteWkid:f0}";
			string lsKey = lsSource + "-" + lsTarget;

			IntPtr piTmpTransform = IntPtr.Zero;
			if (!TransformCache.ContainsKey(lsKey))
			{
				piTmpTransform = proj_create_crs_to_crs(Context, lsSource, lsSubst, IntPtr.Zero);
			}
			if (piTmpTransform != IntPtr.Zero)
			{
				//The use of proj_normalize_for_visualization() ensures that the coordinate order expected and returned
				//by proj_trans() will be the traditional GIS order,
				//i.e. easting, northing for projected CRS and longitude, latitude for geographic CRS,
				//whereas the order expected by proj_trans() for CRS with northing, easting
				//or latitude, longitude axis order is the one officially specified for them by their official authority.
				IntPtr piTransform = proj_normalize_for_visualization(Context, piTmpTransform);
				TransformCache.Add(lsKey, piTransform);
				proj_destroy(piTmpTransform);
			}
		}

		#endregion

		#region Array Conversion

		public ArrayResult ConvertArray(double[] afX, double[] afY, SpatialReferenceSystem aoSourceSRS, SpatialReferenceSystem aoTargetSRS)
		{
			return ConvertArray(afX, afY, afX.Length, aoSourceSRS, aoTargetSRS);
		}

		/// <summary>
		/// Converts copies of the first aiLength values, so the caller's arrays are left unchanged.
		/// SpatialReference is set only on success.
		/// </summary>
		public ArrayResult ConvertArray(double[] afX, double[] afY, int aiLength, SpatialReferenceSystem aoSourceSRS, SpatialReferenceSystem aoTargetSRS)
		{
			ArrayResult loXYs = new ArrayResult(aiLength);
			Array.Copy(afX, loXYs.X, aiLength);
			Array.Copy(afY, loXYs.Y, aiLength);

			if (ConvertArray(aoSourceSRS, aoTargetSRS, loXYs.X, loXYs.Y, aiLength))
			{
				loXYs.Result = eConversionResult.Success;
				loXYs.SpatialReference = aoTargetSRS;
			}
			else
			{
				loXYs.Result = eConversionResult.Failed;
			}
			return loXYs;
		}

		public bool ConvertArray(SpatialReferenceSystem aoSourceSRS, SpatialReferenceSystem aoTargetSRS, double[] afX, double[] afY)
		{
			return ConvertArray(aoSourceSRS, aoTargetSRS, 0, afX, afY, afX.Length);
		}

		public bool ConvertArray(SpatialReferenceSystem aoSourceSRS, SpatialReferenceSystem aoTargetSRS, double[] afX, double[] afY, int aiNumPoints)
		{
			return ConvertArray(aoSourceSRS, aoTargetSRS, 0, afX, afY, aiNumPoints);
		}

		public bool ConvertArray(SpatialReferenceSystem aoSourceSRS, SpatialReferenceSystem aoTargetSRS, int aStartIndex, int aStopIndex, double[] afX, double[] afY)
		{
			// The stop index is inclusive: start 2, stop 5 gives 4 points.
			int liPointCount = 1 + aStopIndex - aStartIndex;
			return ConvertArray(aoSourceSRS, aoTargetSRS, aStartIndex, afX, afY, liPointCount);
		}

		/// <summary>
		/// Converts x and y in place from aStartIndex for aNumPoints points. Success means PROJ
		/// reported every point transformed.
		/// </summary>
		public bool ConvertArray(SpatialReferenceSystem aoSourceSRS, SpatialReferenceSystem aoTargetSRS, int aStartIndex, double[] afX, double[] afY, int aNumPoints)
		{
			uint liTransformed = 0;
			uint liNumPoints;
			// Convert.ToUInt32 throws OverflowException for a negative count.
			liNumPoints = Convert.ToUInt32(aNumPoints);
			if (aoSourceSRS != null && aoTargetSRS != null && liNumPoints != 0 && afX.Length != 0 && afY.Length != 0)
			{
				// Matching systems skip PROJ and count every point as transformed, leaving values
				// untouched.
				if (aoSourceSRS.Matches(aoTargetSRS, false))
				{
					liTransformed = liNumPoints;
				}
				else
				{
					IntPtr transform = CreateGetTransform(aoSourceSRS, aoTargetSRS);

					if (transform != IntPtr.Zero)
					{
						liTransformed = proj_trans_generic(transform, PJ_Direction.Forward, ref afX[aStartIndex], sizeof(double), liNumPoints, ref afY[aStartIndex], sizeof(double), liNumPoints, EmptyArray, 0, 0, EmptyArray, 0, 0);
					}
				}
			}
			// With zero points, null systems or empty arrays liTransformed stays 0, so only a zero
			// count returns true in those cases.
			return liTransformed == liNumPoints;
		}

		#endregion

		#region Scalar Conversion

		/// <summary>
		/// Converts one point in place; the values may already be overwritten when false is
		/// returned.
		/// </summary>
		public bool ConvertScalar(SpatialReferenceSystem aoSourceSRS, SpatialReferenceSystem aoTargetSRS, ref double afX, ref double afY)
		{
			uint liTransformed = 0;

			if (aoSourceSRS != null && aoTargetSRS != null)
			{
				if (aoSourceSRS.Matches(aoTargetSRS, false))
				{
					liTransformed = 1;
				}
				else
				{
					IntPtr transform = CreateGetTransform(aoSourceSRS, aoTargetSRS);

					if (transform != IntPtr.Zero)
					{
						liTransformed = proj_trans_generic(transform, PJ_Direction.Forward, ref afX, sizeof(double), 1, ref afY, sizeof(double), 1, EmptyArray, 0, 0, EmptyArray, 0, 0);
					}
					// A positive infinity result is treated as failure even when PROJ counted the
					// point.
					if (liTransformed != 1 || afX == double.PositiveInfinity || afY == double.PositiveInfinity)
					{
						liTransformed = 0;
					}
				}
			}

			return liTransformed == 1;
		}

		/// <summary>
		/// Works on local copies, so X and Y stay at their defaults on failure.
		/// </summary>
		public ScalarResult ConvertScalar(double afX, double afY, SpatialReferenceSystem aoSourceProjection, SpatialReferenceSystem aoTargetProjection)
		{
			double lnTmpX = afX;
			double lnTmpY = afY;
			ScalarResult loXYCoord = new ScalarResult();

			if (ConvertScalar(aoSourceProjection, aoTargetProjection, ref lnTmpX, ref lnTmpY))
			{
				loXYCoord.Result = eConversionResult.Success;
				loXYCoord.SpatialReference = aoTargetProjection;
				loXYCoord.X = lnTmpX;
				loXYCoord.Y = lnTmpY;
			}
			else
			{
				loXYCoord.Result = eConversionResult.Failed;
			}

			return loXYCoord;
		}

		#endregion

		#region Threshold Logging

		/// <summary>
		/// Only affects the current library; the PROJ 6 engine has no log level setting.
		/// </summary>
		public void SetLogLevel(ProjLogLevel level)
		{
			proj_log_level(Context, level);
		}

		#endregion
	}
}
