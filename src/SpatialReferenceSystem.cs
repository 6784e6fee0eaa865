/*
 * Describes a spatial reference either by an authority plus a numeric well-known ID or by an
 * authority plus a parameter string, with an optional display name, unit and geographic flag. All
 * properties are read-only and set only by the constructors. The copy constructor reuses an
 * existing reference under another unit. Sorting uses the display name alone, while equality uses
 * the authority, then the ID or the parameters, and then the unit.
 */
using System;
using LORDATIX.Units;

namespace LORDATIX.GeoFramework
{
	public enum eCoordinateSystem
	{
		Undefined,
		UTM,
		StatePlane,
		GPS,
		MinnesotaCounties,
		WebUTM,
		OregonCRS,
		Australia,
		NewZealand,
	}

	public enum eHemisphere
	{
		Undefined,
		North,
		South
	}

	public class SpatialReferenceSystem : IComparable, IComparable<SpatialReferenceSystem>, IEquatable<SpatialReferenceSystem>
	{
		#region Public Properties

		public string Authority { get; } = string.Empty;
		public int WellKnownID { get; }
		public string Parameters { get; } = string.Empty;
		public string FriendlyShortName { get; } = string.Empty;
		public eUnit Unit { get; } = eUnit.Undefined;
		public bool IsGeographic { get; }

		#endregion

		#region Constructors
		public SpatialReferenceSystem(string aAuthority, int aWellKnownID)
		{
			Authority = aAuthority;
			WellKnownID = aWellKnownID;
		}

		internal SpatialReferenceSystem(string aAuthority, int aWellKnownID, string aFriendlyShortName)
		{
			Authority = aAuthority;
			WellKnownID = aWellKnownID;
			FriendlyShortName = aFriendlyShortName;
		}

		internal SpatialReferenceSystem(string aAuthority, int aWellKnownID, string aFriendlyShortName, eUnit aiUnit, bool abIsGeographic)
		{
			Authority = aAuthority;
			WellKnownID = aWellKnownID;
			FriendlyShortName = aFriendlyShortName;
			Unit = aiUnit;
			IsGeographic = abIsGeographic;
		}

		public SpatialReferenceSystem(string aAuthority, string aParameters)
		{
			Authority = aAuthority;
			Parameters = aParameters;
		}

		internal SpatialReferenceSystem(string aAuthority, string aParameters, string aFriendlyShortName)
		{
			Authority = aAuthority;
			Parameters = aParameters;
			FriendlyShortName = aFriendlyShortName;
		}

		/// <summary>
		/// Copies every identifying field but replaces Unit, and a null source throws
		/// ArgumentNullException.
		/// </summary>
		public SpatialReferenceSystem(SpatialReferenceSystem aoSRS, eUnit aiUnit)
		{
			if (aoSRS == null)
			{
				throw new ArgumentNullException("aoSRS");
			}

			Authority = aoSRS.Authority;
			Parameters = aoSRS.Parameters;
			WellKnownID = aoSRS.WellKnownID;
			FriendlyShortName = aoSRS.FriendlyShortName;
			Unit = aiUnit;
			IsGeographic = aoSRS.IsGeographic;
		}
		#endregion

		public override string ToString()
		{
			return FriendlyShortName;
		}

		/// <summary>
		/// Orders by FriendlyShortName alone, ignoring case.
		/// </summary>
		public int CompareTo(SpatialReferenceSystem other)
		{
			return string.Compare(FriendlyShortName, other.FriendlyShortName, StringComparison.OrdinalIgnoreCase);
		}

		public bool Equals(SpatialReferenceSystem other)
		{
			return Matches(other, true);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as SpatialReferenceSystem);
		}

		/// <summary>
		/// The authority must match, ignoring case. A nonzero WellKnownID on this instance then
		/// decides the result. Otherwise a non-empty Parameters string is compared, ignoring case.
		/// If this instance has ID 0 and empty Parameters, the result stays false.
		/// </summary>
		public bool Matches(SpatialReferenceSystem other, bool abCompareUnit)
		{
			bool lbResult = false;

			if (other == null)
			{
				return false;
			}

			if (String.Equals(Authority, other.Authority , StringComparison.OrdinalIgnoreCase))
			{
				if (WellKnownID != 0)
				{
					lbResult = (WellKnownID == other.WellKnownID);
				}
				else
				{
					if (Parameters.Length > 0)
					{
						lbResult = string.Equals(Parameters, other.Parameters, StringComparison.OrdinalIgnoreCase);
					}
				}
			}

			// The unit is checked only after identity has matched. Equals passes true, so a copy
			// made with another unit is not equal, while Matches(other, false) still accepts it.
			if (lbResult && abCompareUnit)
			{
				lbResult = (Unit == other.Unit);
			}

			return lbResult;
		}

		/// <summary>
		/// Casts obj directly, so an argument of another type throws InvalidCastException.
		/// </summary>
		public int CompareTo(object obj)
		{
			return string.Compare(FriendlyShortName, ((SpatialReferenceSystem)obj).FriendlyShortName, StringComparison.OrdinalIgnoreCase);
		}
	}
}
