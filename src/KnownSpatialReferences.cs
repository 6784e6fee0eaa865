using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using LORDATIX.Units;

namespace LORDATIX.GeoFramework
{
   /// <summary>
   /// Provides a set of known spatial reference systems.
   /// </summary>
   public sealed class KnownSpatialReferences
   {
      #region Constants

      /// <summary>
      /// Authority names used for the built-in tables; lookups compare them case-insensitively.
      /// </summary>
      private const String csAuthorityEPSG = "EPSG";
      private const String csAuthorityESRI = "ESRI";

      #endregion

      #region Data

      /// <summary>
      /// Rows of the conversions table: source authority, source id, source parameters, target
      /// authority, target id, target parameters. A target id of 0 means the target is given by its
      /// parameters.
      /// </summary>
      private static List<Tuple<String, Int32, String, String, Int32, String>> ConversionData { get; set; }

      private static List<Tuple<Int32, Int32, String>> MinnesotaData { get; set; }

      private static List<Tuple<Int32, Int32, String>> StatePlaneData { get; set; }

      private static List<Tuple<Int32, String>> UTMData { get; set; }

      #endregion

      #region Node Sets

      /// <summary>
      /// Each Source list is filled only by the static constructor; the public read-only views
      /// share the same instances. The capacities are only initial sizes.
      /// </summary>
      private static List<SpatialReferenceSystem> AustraliaZonesSource { get; } = new List<SpatialReferenceSystem>(11);

      /// <summary>
      /// Gets the list of zones used in Australia.
      /// </summary>
      public static IReadOnlyList<SpatialReferenceSystem> AustraliaZones { get; } = AustraliaZonesSource;

      private static List<SpatialReferenceSystem> OregonZonesSource { get; } = new List<SpatialReferenceSystem>(39);

      /// <summary>
      /// Gets the list of zones used in Oregon.
      /// </summary>
      public static IReadOnlyList<SpatialReferenceSystem> OregonZones { get; } = OregonZonesSource;

      private static List<SpatialReferenceSystem> MinnesotaZonesSource { get; } = new List<SpatialReferenceSystem>(86);

      /// <summary>
      /// Gets the list of county zones used in Minnesota.
      /// </summary>
      public static IReadOnlyList<SpatialReferenceSystem> MinnesotaZones { get; } = MinnesotaZonesSource;

      private static List<SpatialReferenceSystem> StatePlaneZonesSource { get; } = new List<SpatialReferenceSystem>(39);

      /// <summary>
      /// Gets the list of zones of the state plane coordinate system.
      /// </summary>
      public static IReadOnlyList<SpatialReferenceSystem> StatePlaneZones { get; } = StatePlaneZonesSource;

      private static List<SpatialReferenceSystem> UTMZonesSource { get; } = new List<SpatialReferenceSystem>(120);

      /// <summary>
      /// Gets the list of UTM zones from both hemispheres.
      /// </summary>
      public static IReadOnlyList<SpatialReferenceSystem> UTMZones { get; } = UTMZonesSource;

      #endregion

      #region Single Nodes

      /// <summary>
      /// Gets the spatial reference with id -1 and no authority, representing a non-referenced coordinate system.
      /// </summary>
      public static SpatialReferenceSystem None { get; } = new SpatialReferenceSystem(string.Empty, -1, "(None)");

      /// <summary>
      /// Gets the spatial reference corresponding to EPSG:4019, also known as GRS80, WGS84, or NAD83.
      /// </summary>
      public static SpatialReferenceSystem GRS80 { get; } = new SpatialReferenceSystem(csAuthorityEPSG, 4019, "GRS80-based (WGS84, NAD83)", eUnit.Degree, true);

      /// <summary>
      /// Gets the spatial reference corresponding to EPSG:4269, also known as North American Datum of 1983.
      /// </summary>
      public static SpatialReferenceSystem NAD83 { get; } = new SpatialReferenceSystem(csAuthorityEPSG, 4269, "NAD 83", eUnit.Degree, true);

      /// <summary>
      /// Gets the spatial reference corresponding to EPSG:3857, also known as web mercator.
      /// </summary>
      public static SpatialReferenceSystem WebMercator { get; } = new SpatialReferenceSystem(csAuthorityEPSG, 3857, "Other (northing-easting)");

      #endregion

      #region Constructors

      /// <summary>
      /// Loads the known zone lists from the embedded resources.
      /// </summary>
      static KnownSpatialReferences()
      {
         // Initialize the primary zone lists.
         LoadConversions();
         LoadMinnesota();
         LoadStatePlane();
         LoadUTM();

         // Initialize the secondary zone lists.
         LoadZones("LORDATIX.GeoFramework.Resources.OregonZones.csv", OregonZonesSource);
         LoadZones("LORDATIX.GeoFramework.Resources.Australia.csv", AustraliaZonesSource);
      }

      #endregion

      #region Methods

      /// <summary>
      /// Loads the conversions between spatial reference systems.
      /// </summary>
      private static void LoadConversions()
      {
         String lsList = null;
         String[] laData = new String[6];
         StringSplitter loSplitter = new StringSplitter(laData, ',');
         ConversionData = new List<Tuple<String, Int32, String, String, Int32, String>>();
         Tuple<String, Int32, String, String, Int32, String> loItem;

         using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("LORDATIX.GeoFramework.Resources.Conversions.csv"))
         using (StreamReader reader = new StreamReader(stream))
         {
            // The first line is a header and is skipped.
            lsList = reader.ReadLine();
            // Reading stops at end of stream, so a blank line before the end still goes to the
            // splitter and may fail to parse.
            while (!reader.EndOfStream)
            {
               lsList = reader.ReadLine();
               loSplitter.Split(lsList);
               // Ids are parsed with the invariant culture; an unparsable id throws and stops the
               // type from initializing.
               loItem = new Tuple<String, Int32, String, String, Int32, String>(laData[0], Int32.Parse(laData[1], NumberFormatInfo.InvariantInfo), laData[2], laData[3], Int32.Parse(laData[4], NumberFormatInfo.InvariantInfo), laData[5]);
               ConversionData.Add(loItem);
            }
         }
      }

      /// <summary>
      /// Finds the information for Minnesota zones.
      /// </summary>
      private static void LoadMinnesota()
      {
         String lsList = null;
         String[] laData = new String[3];
         StringSplitter loSplitter = new StringSplitter(laData, ',');
         MinnesotaData = new List<Tuple<Int32, Int32, String>>();
         Tuple<Int32, Int32, String> loItem;

         using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("LORDATIX.GeoFramework.Resources.MinnesotaCounties.csv"))
         using (StreamReader reader = new StreamReader(stream))
         {
            lsList = reader.ReadLine();
            while (!reader.EndOfStream)
            {
               lsList = reader.ReadLine();
               loSplitter.Split(lsList);
               loItem = new Tuple<Int32, Int32, String>(Int32.Parse(laData[0], NumberFormatInfo.InvariantInfo), Int32.Parse(laData[1], NumberFormatInfo.InvariantInfo), laData[2]);
               MinnesotaData.Add(loItem);
               // Minnesota zones are registered under the ESRI authority, unlike the state plane
               // and UTM zones, which use EPSG.
               MinnesotaZonesSource.Add(new SpatialReferenceSystem(csAuthorityESRI, loItem.Item2, loItem.Item3));
            }
         }
      }

      /// <summary>
      /// Finds the information for the zones of an area.
      /// </summary>
      /// <param name="asFilename">The name of the file specifying the zone information for a given area.</param>
      /// <param name="aoZonesSource">The data source receiving the zones of an area.</param>
      /// <remarks>
      /// <para>This file should contain five comma-separated columns with the format:</para>
      /// <para>Authority,WellKnownIndex,LongName,Parameters,IsGeographic</para>
      /// </remarks>
      private static void LoadZones(String asFilename, List<SpatialReferenceSystem> aoZonesSource)
      {
         String lsList = null;
         String[] laData = new String[5];
         SpatialReferenceSystem loZone;
         Tuple<String, Int32, String, String, Boolean> loItem;
         Int32 liWKID;
         Boolean lbGeo;
         StringSplitter loSplitter = new StringSplitter(laData, ',');

         using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(asFilename))
         using (StreamReader reader = new StreamReader(stream))
         {
            lsList = reader.ReadLine();
            while (!reader.EndOfStream)
            {
               lsList = reader.ReadLine();
               loSplitter.Split(lsList);
               // NumberStyles.None rejects signs and spaces, so a failed parse leaves liWKID at 0
               // and the row is keyed by its parameters instead.
               Int32.TryParse(laData[1], NumberStyles.None, NumberFormatInfo.InvariantInfo, out liWKID);
               // An unparsable flag is treated as false, so the zone is created as non-geographic.
               Boolean.TryParse(laData[4], out lbGeo);
               loItem = new Tuple<String, Int32, String, String, Boolean>(laData[0], liWKID, laData[2], laData[3], lbGeo);
               if (loItem.Item2 > 0)
               {
                  if (lbGeo)
                  {
                     loZone = new SpatialReferenceSystem(loItem.Item1, loItem.Item2, loItem.Item3, eUnit.Degree, true);
                  }
                  else
                  {
                     loZone = new SpatialReferenceSystem(loItem.Item1, loItem.Item2, loItem.Item3);
                  }
               }
               else
               {
                  // Rows without a positive id are built from the parameters text rather than an
                  // id.
                  loZone = new SpatialReferenceSystem(loItem.Item1, loItem.Item4, loItem.Item3);
               }
               aoZonesSource.Add(loZone);
            }
         }
      }

      /// <summary>
      /// Finds the information for state plane zones.
      /// </summary>
      private static void LoadStatePlane()
      {
         String lsList = null;
         String[] laData = new String[3];
         StringSplitter loSplitter = new StringSplitter(laData, ',');
         StatePlaneData = new List<Tuple<Int32, Int32, String>>();
         Tuple<Int32, Int32, String> loItem;

         using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("LORDATIX.GeoFramework.Resources.StatePlane.csv"))
         using (StreamReader reader = new StreamReader(stream))
         {
            lsList = reader.ReadLine();
            while (!reader.EndOfStream)
            {
               lsList = reader.ReadLine();
               loSplitter.Split(lsList);
               loItem = new Tuple<Int32, Int32, String>(Int32.Parse(laData[0], NumberFormatInfo.InvariantInfo), Int32.Parse(laData[1], NumberFormatInfo.InvariantInfo), laData[2]);
               StatePlaneData.Add(loItem);
               StatePlaneZonesSource.Add(new SpatialReferenceSystem(csAuthorityEPSG, loItem.Item2, loItem.Item3));
            }
         }
      }

      /// <summary>
      /// Finds the information for the UTM zones.
      /// </summary>
      private static void LoadUTM()
      {
         String lsList = null;
         String[] laData = new String[2];
         StringSplitter loSplitter = new StringSplitter(laData, ',');
         UTMData = new List<Tuple<Int32, String>>();
         Tuple<Int32, String> loItem;

         using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("LORDATIX.GeoFramework.Resources.UTMZones.csv"))
         using (StreamReader reader = new StreamReader(stream))
         {
            lsList = reader.ReadLine();
            while (!reader.EndOfStream)
            {
               lsList = reader.ReadLine();
               loSplitter.Split(lsList);
               loItem = new Tuple<Int32, String>(Int32.Parse(laData[0], NumberFormatInfo.InvariantInfo), laData[1]);
               UTMData.Add(loItem);
               // The UTM name text is kept so that FromUTMZoneID can match its " {zone}N" or "
               // {zone}S" suffix.
               UTMZonesSource.Add(new SpatialReferenceSystem(csAuthorityEPSG, loItem.Item1, loItem.Item2));
            }
         }
      }

      /// <summary>
      /// Retrieves the spatial reference defined by the given parameters.
      /// </summary>
      /// <param name="aZoneID">The zone identifier defining the unique well known id for the zone.</param>
      /// <returns>
      /// The well known spatial reference as defined by the given parameters.
      /// Null when the parameters do not match a known spatial reference.
      /// </returns>
      public static SpatialReferenceSystem FromMinnesotaZoneID(Int32 aZoneID)
      {
         Int32 liWKID = 0;

         foreach (Tuple<Int32, Int32, String> loItem in MinnesotaData)
         {
            if (loItem.Item1 == aZoneID)
            {
               liWKID = loItem.Item2;
               break;
            }
         }

         // An id of 0 in the table can't be told apart from "not found", so such a zone returns
         // null.
         if (liWKID != 0)
         {
            // Single throws if two zones share the id, so the tables must keep ids unique.
            return MinnesotaZones.Single(aZone => aZone.WellKnownID == liWKID);
         }

         return null;
      }

      /// <summary>
      /// Retrieves the spatial reference defined by the given parameters.
      /// </summary>
      /// <param name="aZoneID">The zone identifier defining the unique well known id for the zone.</param>
      /// <returns>
      /// The well known spatial reference as defined by the given parameters.
      /// Null when the parameters do not match a known spatial reference.
      /// </returns>
      public static SpatialReferenceSystem FromStatePlaneZoneID(Int32 aZoneID)
      {
         Int32 liWKID = 0;

         foreach (Tuple<Int32, Int32, String> loItem in StatePlaneData)
         {
            if (loItem.Item1 == aZoneID)
            {
               liWKID = loItem.Item2;
               break;
            }
         }

         if (liWKID != 0)
         {
            return StatePlaneZones.Single(aZone => aZone.WellKnownID == liWKID);
         }

         return null;
      }

      /// <summary>
      /// Retrieves the UTM zone for the given latitude and longitude in decimal degrees.
      /// </summary>
      /// <param name="latitude">The latitude to use for determining the hemisphere.</param>
      /// <param name="longitude">The longitude to use for determining the zone.</param>
      /// <returns>The UTM zone for the given latitude and longitude.</returns>
      /// <remarks>
      /// <para>Latitude is limited to the range [-90, 90]</para>
      /// <para>Longitude is limited to the range [-180, 180]</para>
      /// <para>Zone 1 begins at longitude -180 and ends at -174</para>
      /// <para>Zone 2 begins at longitude -174 and ends at -168</para>
      /// <para>Zone 3 begins at longitude -168 and ends at -162</para>
      /// <para>Zone 4 begins at longitude -162 and ends at -156</para>
      /// <para>Zone 5 begins at longitude -156 and ends at -150</para>
      /// <para>Zone 6 begins at longitude -150 and ends at -144</para>
      /// <para>Zone 7 begins at longitude -144 and ends at -138</para>
      /// <para>Zone 8 begins at longitude -138 and ends at -132</para>
      /// <para>Zone 9 begins at longitude -132 and ends at -126</para>
      /// <para>Zone 10 begins at longitude -126 and ends at -120</para>
      /// <para>Zone 11 begins at longitude -120 and ends at -114</para>
      /// <para>Zone 12 begins at longitude -114 and ends at -108</para>
      /// <para>Zone 13 begins at longitude -108 and ends at -102</para>
      /// <para>Zone 14 begins at longitude -102 and ends at -96</para>
      /// <para>Zone 15 begins at longitude -96 and ends at -90</para>
      /// <para>Zone 16 begins at longitude -90 and ends at -84</para>
      /// <para>Zone 17 begins at longitude -84 and ends at -78</para>
      /// <para>Zone 18 begins at longitude -78 and ends at -72</para>
      /// <para>Zone 19 begins at longitude -72 and ends at -66</para>
      /// <para>Zone 20 begins at longitude -66 and ends at -60</para>
      /// <para>Zone 21 begins at longitude -60 and ends at -54</para>
      /// <para>Zone 22 begins at longitude -54 and ends at -48</para>
      /// <para>Zone 23 begins at longitude -48 and ends at -42</para>
      /// <para>Zone 24 begins at longitude -42 and ends at -36</para>
      /// <para>Zone 25 begins at longitude -36 and ends at -30</para>
      /// <para>Zone 26 begins at longitude -30 and ends at -24</para>
      /// <para>Zone 27 begins at longitude -24 and ends at -18</para>
      /// <para>Zone 28 begins at longitude -18 and ends at -12</para>
      /// <para>Zone 29 begins at longitude -12 and ends at -6</para>
      /// <para>Zone 30 begins at longitude -6 and ends at 0</para>
      /// <para>Zone 31 begins at longitude 0 and ends at 6</para>
      /// <para>Zone 32 begins at longitude 6 and ends at 12</para>
      /// <para>Zone 33 begins at longitude 12 and ends at 18</para>
      /// <para>Zone 34 begins at longitude 18 and ends at 24</para>
      /// <para>Zone 35 begins at longitude 24 and ends at 30</para>
      /// <para>Zone 36 begins at longitude 30 and ends at 36</para>
      /// <para>Zone 37 begins at longitude 36 and ends at 42</para>
      /// <para>Zone 38 begins at longitude 42 and ends at 48</para>
      /// <para>Zone 39 begins at longitude 48 and ends at 54</para>
      /// <para>Zone 40 begins at longitude 54 and ends at 60</para>
      /// <para>Zone 41 begins at longitude 60 and ends at 66</para>
      /// <para>Zone 42 begins at longitude 66 and ends at 72</para>
      /// <para>Zone 43 begins at longitude 72 and ends at 78</para>
      /// <para>Zone 44 begins at longitude 78 and ends at 84</para>
      /// <para>Zone 45 begins at longitude 84 and ends at 90</para>
      /// <para>Zone 46 begins at longitude 90 and ends at 96</para>
      /// <para>Zone 47 begins at longitude 96 and ends at 102</para>
      /// <para>Zone 48 begins at longitude 102 and ends at 108</para>
      /// <para>Zone 49 begins at longitude 108 and ends at 114</para>
      /// <para>Zone 50 begins at longitude 114 and ends at 120</para>
      /// <para>Zone 51 begins at longitude 120 and ends at 126</para>
      /// <para>Zone 52 begins at longitude 126 and ends at 132</para>
      /// <para>Zone 53 begins at longitude 132 and ends at 138</para>
      /// <para>Zone 54 begins at longitude 138 and ends at 144</para>
      /// <para>Zone 55 begins at longitude 144 and ends at 150</para>
      /// <para>Zone 56 begins at longitude 150 and ends at 156</para>
      /// <para>Zone 57 begins at longitude 156 and ends at 162</para>
      /// <para>Zone 58 begins at longitude 162 and ends at 168</para>
      /// <para>Zone 59 begins at longitude 168 and ends at 174</para>
      /// <para>Zone 60 begins at longitude 174 and ends at 180</para>
      /// </remarks>
      public static SpatialReferenceSystem UtmZoneFromLatLong(Double latitude, Double longitude)
      {
         // An invalid longitude gives zone 0, and the result is null.
         Int32 liZone = GeoUtils.UTMZoneFromLongitude(longitude);
         eHemisphere liHemisphere = GeoUtils.HemisphereFromLatitude(latitude);

         return FromUTMZoneID(liZone, liHemisphere);
      }

      /// <summary>
      /// Retrieves the well known UTM zone defined by the given parameters.
      /// </summary>
      /// <returns>
      /// The spatial reference corresponding to the specified UTM zone.
      /// Null when the given zone and hemisphere do not result in a valid UTM zone.
      /// </returns>
      public static SpatialReferenceSystem FromUTMZoneID(Int32 aZoneID, eHemisphere aiHemisphere)
      {
         Int32 liWKID = 0;

         foreach (Tuple<Int32, String> loItem in UTMData)
         {
            // Any hemisphere other than North, including Undefined, is searched as South. The
            // space in front keeps zone 1 from matching names ending in "11N" or "21N".
            String lsEnd = " " + aZoneID.ToString(NumberFormatInfo.InvariantInfo) + (aiHemisphere == eHemisphere.North ? "N" : "S");
            // The first row whose name ends with the suffix wins, so table order decides the
            // result if several rows match.
            if (loItem.Item2.EndsWith(lsEnd, StringComparison.Ordinal))
            {
               liWKID = loItem.Item1;
               break;
            }
         }

         if (liWKID != 0)
         {
            return UTMZones.Single(aZone => (aZone.WellKnownID == liWKID));
         }

         return null;
      }

      /// <summary>
      /// Finds the spatial reference system as defined by it's well known text.
      /// </summary>
      /// <param name="aAuthority">An identifier denoting the source of the given well known id.</param>
      /// <param name="aWellKnownID">The unique PROJCS identifier defining the system.</param>
      /// <returns>
      /// The well known spatial reference corresponding to the well known text;
      /// Null when no spatial reference exists for the given well known text.
      /// </returns>
      public static SpatialReferenceSystem Find(String aAuthority, Int32 aWellKnownID)
      {
         // First look for convertible references.
         String lsAuthority = aAuthority;
         Int32 liWKID = aWellKnownID;
         // Conversions are chained within a single forward pass; a row only matches if it comes
         // after the row that produced the current authority and id.
         foreach (Tuple<String, Int32, String, String, Int32, String> loItem in ConversionData)
         {
            if (lsAuthority.Equals(loItem.Item1, StringComparison.OrdinalIgnoreCase)
               && (liWKID == loItem.Item2))
            {
               // A target id of 0 means the target is given by parameters, so the lookup switches
               // to the parameter overload.
               if (loItem.Item5 == 0)
               {
                  return Find(loItem.Item4, loItem.Item6);
               }

               lsAuthority = loItem.Item4;
               liWKID = loItem.Item5;
            }
         }

         // Next look for the more common spatial references.
         if (lsAuthority.Equals(GRS80.Authority, StringComparison.OrdinalIgnoreCase) && (liWKID == GRS80.WellKnownID))
         {
            return GRS80;
         }

         if (lsAuthority.Equals(WebMercator.Authority, StringComparison.OrdinalIgnoreCase) && (liWKID == WebMercator.WellKnownID))
         {
            return WebMercator;
         }

         // Fall back to less common spatial references.
         foreach (SpatialReferenceSystem loZone in MinnesotaZones)
         {
            if (lsAuthority.Equals(loZone.Authority, StringComparison.OrdinalIgnoreCase) && (liWKID == loZone.WellKnownID))
            {
               return loZone;
            }
         }

         foreach (SpatialReferenceSystem loZone in OregonZones)
         {
            if (lsAuthority.Equals(loZone.Authority, StringComparison.OrdinalIgnoreCase) && (liWKID == loZone.WellKnownID))
            {
               return loZone;
            }
         }

         foreach (SpatialReferenceSystem loZone in StatePlaneZones)
         {
            if (lsAuthority.Equals(loZone.Authority, StringComparison.OrdinalIgnoreCase) && (liWKID == loZone.WellKnownID))
            {
               return loZone;
            }
         }

         foreach (SpatialReferenceSystem loZone in UTMZones)
         {
            if (lsAuthority.Equals(loZone.Authority, StringComparison.OrdinalIgnoreCase) && (liWKID == loZone.WellKnownID))
            {
               return loZone;
            }
         }

         foreach (SpatialReferenceSystem loZone in AustraliaZones)
         {
            if (lsAuthority.Equals(loZone.Authority, StringComparison.OrdinalIgnoreCase) && (liWKID == loZone.WellKnownID))
            {
               return loZone;
            }
         }

         return null;
      }

      /// <summary>
      /// Finds the spatial reference system as defined by it's well known text.
      /// </summary>
      /// <param name="aAuthority">An identifier denoting the source of the given well known id.</param>
      /// <param name="aParameters">The unique PROJCS parameters defining the system.</param>
      /// <returns>
      /// The well known spatial reference corresponding to the well known text;
      /// Null when no spatial reference exists for the given well known text.
      /// </returns>
      public static SpatialReferenceSystem Find(String aAuthority, String aParameters)
      {
         // First look for convertible references.
         String lsAuthority = aAuthority;
         String lsParameters = aParameters;
         foreach (Tuple<String, Int32, String, String, Int32, String> loItem in ConversionData)
         {
            // Parameters are matched case-sensitively here, but later comparisons ignore case.
            if (lsAuthority.Equals(loItem.Item1, StringComparison.OrdinalIgnoreCase)
               && (lsParameters == loItem.Item3))
            {
               // A target id of 0 means the chain stays parameter-based; otherwise it hands off to
               // the id overload.
               if (loItem.Item5 == 0)
               {
                  lsAuthority = loItem.Item4;
                  lsParameters = loItem.Item6;
               }
               else
               {
                  return Find(loItem.Item4, loItem.Item5);
               }
            }
         }

         // Next look for the more common spatial references.
         if (lsAuthority.Equals(GRS80.Authority, StringComparison.OrdinalIgnoreCase) && lsParameters.Equals(GRS80.Parameters, StringComparison.OrdinalIgnoreCase))
         {
            return GRS80;
         }

         if (lsAuthority.Equals(WebMercator.Authority, StringComparison.OrdinalIgnoreCase) && lsParameters.Equals(WebMercator.Parameters, StringComparison.OrdinalIgnoreCase))
         {
            return WebMercator;
         }

         // Fall back to less common spatial references.
         foreach (SpatialReferenceSystem loZone in MinnesotaZones)
         {
            if (lsAuthority.Equals(loZone.Authority, StringComparison.OrdinalIgnoreCase) && lsParameters.Equals(loZone.Parameters, StringComparison.OrdinalIgnoreCase))
            {
               return loZone;
            }
         }

         foreach (SpatialReferenceSystem loZone in OregonZones)
         {
            if (lsAuthority.Equals(loZone.Authority, StringComparison.OrdinalIgnoreCase) && lsParameters.Equals(loZone.Parameters, StringComparison.OrdinalIgnoreCase))
            {
               return loZone;
            }
         }

         foreach (SpatialReferenceSystem loZone in StatePlaneZones)
         {
            if (lsAuthority.Equals(loZone.Authority, StringComparison.OrdinalIgnoreCase) && lsParameters.Equals(loZone.Parameters, StringComparison.OrdinalIgnoreCase))
            {
               return loZone;
            }
         }

         foreach (SpatialReferenceSystem loZone in UTMZones)
         {
            if (lsAuthority.Equals(loZone.Authority, StringComparison.OrdinalIgnoreCase) && lsParameters.Equals(loZone.Parameters, StringComparison.OrdinalIgnoreCase))
            {
               return loZone;
            }
         }

         foreach (SpatialReferenceSystem loZone in AustraliaZones)
         {
            if (lsAuthority.Equals(loZone.Authority, StringComparison.OrdinalIgnoreCase) && lsParameters.Equals(loZone.Parameters, StringComparison.OrdinalIgnoreCase))
            {
               return loZone;
            }
         }

         return null;
      }

      /// <summary>
      /// Determines whether the aoList contains aoSRS or another SRS identical to aoSRS using the specified rules.
      /// </summary>
      /// <param name="aoList">The list of spatial reference systems to compare against.</param>
      /// <param name="aoSRS">The spatial reference system to find an identical match.</param>
      /// <param name="abCompareUnit">Determines whether or not the unit should be taken into account.</param>
      /// <returns>True when a match is found; false otherwise.</returns>
      public static Boolean ContainsMatch(IEnumerable<SpatialReferenceSystem> aoList, SpatialReferenceSystem aoSRS, Boolean abCompareUnit)
      {
         // Matching is delegated to SpatialReferenceSystem.Matches; this returns true on the first
         // match and false for an empty list.
         foreach (SpatialReferenceSystem loItem in aoList)
         {
            if (loItem.Matches(aoSRS, abCompareUnit))
            {
               return true;
            }
         }

         return false;
      }

      #endregion
   }
}
