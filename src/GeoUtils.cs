using System;
using System.Globalization;

namespace LORDATIX.GeoFramework
{
   /// <summary>
   /// Provides helper functions relevant to geographic information systems.
   /// </summary>
   public static class GeoUtils
   {
      #region Methods

      /// <summary>
      /// Returns whether or not the specified value is valid as a latitude, [-90.0, 90.0].
      /// </summary>
      /// <returns>
      /// Returns true when the specified value is within the valid range.
      /// </returns>
      /// <param name="afValue">The value to validate.</param>
      public static Boolean IsValidLatitude(float afValue)
      {
         return (afValue >= -90) && (afValue <= 90);
      }

      /// <summary>
      /// Returns whether or not the specified value is valid as a latitude, [-90.0, 90.0].
      /// </summary>
      /// <returns>
      /// Returns true when the specified value is within the valid range.
      /// </returns>
      /// <param name="afValue">The value to validate.</param>
      public static Boolean IsValidLatitude(double afValue)
      {
         return (afValue >= -90) && (afValue <= 90);
      }

      /// <summary>
      /// Returns whether or not the specified value is valid as a latitude, [-90.0, 90.0].
      /// </summary>
      /// <returns>
      /// Returns true when the specified value is within the valid range.
      /// </returns>
      /// <param name="aiValue">The value to validate.</param>
      public static Boolean IsValidLatitude(Int32 aiValue)
      {
         return (aiValue >= -90) && (aiValue <= 90);
      }

      /// <summary>
      /// Returns whether or not the specified value is valid as a logitude, [-180.0, 180.0].
      /// </summary>
      /// <returns>
      /// Returns true when the specified value is within the valid range.
      /// </returns>
      /// <param name="afValue">The value to validate.</param>
      public static Boolean IsValidLongitude(float afValue)
      {
         return (afValue >= -180) && (afValue <= 180);
      }

      /// <summary>
      /// Returns whether or not the specified value is valid as a logitude, [-180.0, 180.0].
      /// </summary>
      /// <returns>
      /// Returns true when the specified value is within the valid range.
      /// </returns>
      /// <param name="afValue">The value to validate.</param>
      public static Boolean IsValidLongitude(double afValue)
      {
         return (afValue >= -180) && (afValue <= 180);
      }

      /// <summary>
      /// Returns whether or not the specified value is valid as a logitude, [-180.0, 180.0].
      /// </summary>
      /// <returns>
      /// Returns true when the specified value is within the valid range.
      /// </returns>
      /// <param name="aiValue">The value to validate.</param>
      public static Boolean IsValidLongitude(Int32 aiValue)
      {
         return (aiValue >= -180) && (aiValue <= 180);
      }

      /// <summary>
      /// Validates the provided conversion result to ensure it is within the normal range for UTM.
      /// </summary>
      /// <param name="aResult">A standard result of projection conversion.</param>
      /// <remarks>
      /// <para>This is useful to avoid confusion for a user.  Sometimes the conversion can result in a value beyond the normal range of the datum.
      /// A user might not realize their data is outside the range of the UTM if no error is reported.  This display of error should be corrected
      /// by the user changing their projection.</para>
      /// </remarks>
      public static void ValidateUTMResult(ref ArrayResult aResult)
      {
         // Only the first coordinate is checked, so one point decides the whole array; an empty or
         // already failed result is left unchanged.
         if ((aResult.Result == eConversionResult.Success) && (aResult.X.Length > 0) && (aResult.Y.Length > 0))
         {
            if (aResult.X[0].IsValid() && aResult.Y[0].IsValid())
            {
               // Eastings outside 166000 to 834000 or northings above 10000000 are treated as
               // outside the usual UTM band; negative northings are not rejected.
               if ((aResult.X[0] < 166000) || (aResult.X[0] > 834000) || (aResult.Y[0] > 10000000))
               {
                  // Coordinate is not valid.  Report a failure for the user.
                  aResult.Result = eConversionResult.Failed;
                  return;
               }
            }
            else
            {
               // Coordinate is not valid.  Report a failure for the user.
               aResult.Result = eConversionResult.Failed;
            }
         }
      }

      /// <summary>
      /// Validates the provided conversion result to ensure it is within the normal range for web UTM.
      /// </summary>
      /// <param name="aResult">A standard result of projection conversion.</param>
      /// <remarks>
      /// <para>This is useful to avoid confusion for a user.  Sometimes the conversion can result in a value beyond the normal range of the datum.
      /// A user might not realize their data is outside the range of the UTM if no error is reported.  This display of error should be corrected
      /// by the user changing their projection.</para>
      /// </remarks>
      public static void ValidateWebUTMResult(ref ArrayResult aResult)
      {
         if ((aResult.Result == eConversionResult.Success) && (aResult.X.Length > 0) && (aResult.Y.Length > 0))
         {
            if (aResult.X[0].IsValid() && aResult.Y[0].IsValid())
            {
               // The bound of 20037509 applies to both axes; for example, an easting of 20037510
               // marks the result as Failed.
               if ((aResult.X[0] < -20037509) || (aResult.X[0] > 20037509)
                     || (aResult.Y[0] < -20037509) || (aResult.Y[0] > 20037509))
               {
                  // Coordinate is not valid.  Report a failure for the user.
                  aResult.Result = eConversionResult.Failed;
                  return;
               }
            }
            else
            {
               // Coordinate is not valid.  Report a failure for the user.
               aResult.Result = eConversionResult.Failed;
            }
         }
      }

      /// <summary>
      /// Determines the hemisphere based on the given latitude.
      /// </summary>
      /// <param name="afValue">The value whose hemisphere is to be determined.</param>
      /// <returns>
      /// <see cref="eHemisphere.North"/> when the given latitude is greater than or equal to zero;
      /// <see cref="eHemisphere.South"/> when the given latitude is less than zero.
      /// </returns>
      public static eHemisphere HemisphereFromLatitude(double afValue)
      {
         // Zero counts as North, so the equator never yields South.
         if (afValue < 0)
         {
            return eHemisphere.South;
         }

         return eHemisphere.North;
      }

      /// <summary>
      /// Determines the hemisphere based on the given latitude.
      /// </summary>
      /// <param name="afValue">The value whose hemisphere is to be determined.</param>
      /// <returns>
      /// <see cref="eHemisphere.North"/> when the given latitude is greater than or equal to zero;
      /// <see cref="eHemisphere.South"/> when the given latitude is less than zero.
      /// </returns>
      public static eHemisphere HemisphereFromLatitude(float afValue)
      {
         if (afValue < 0)
         {
            return eHemisphere.South;
         }

         return eHemisphere.North;
      }

      /// <summary>
      /// Determines the hemisphere based on the average value of the given latitudes.
      /// </summary>
      /// <param name="afValues">The values whose hemisphere is to be determined.</param>
      /// <returns>
      /// <see cref="eHemisphere.Undefined"/> when the list is empty;
      /// <see cref="eHemisphere.North"/> when the average latitude is greater than or equal to zero;
      /// <see cref="eHemisphere.South"/> when the average latitude is less than zero.
      /// </returns>
      public static eHemisphere HemisphereFromLatitudes(Double[] afValues)
      {
         Double lfAvg = 0;
         eHemisphere liResult = eHemisphere.Undefined;
         // Average returning false means the input gave no average, and the result stays
         // Undefined.
         if (Arrays.Average(afValues,ref lfAvg))
         {
            if (lfAvg < 0)
            {
               liResult = eHemisphere.South;
            }
            else
            {
               liResult = eHemisphere.North;
            }
         }

         return liResult;
      }

      /// <summary>
      /// Determines the hemisphere based on the average value of the given latitudes.
      /// </summary>
      /// <param name="aValues">The values whose hemisphere is to be determined.</param>
      /// <returns>
      /// <see cref="eHemisphere.Undefined"/> when the list is empty;
      /// <see cref="eHemisphere.North"/> when the average latitude is greater than or equal to zero;
      /// <see cref="eHemisphere.South"/> when the average latitude is less than zero.
      /// </returns>
      public static eHemisphere HemisphereFromLatitudes(ArraySegment<Single> aValues)
      {
         Single lfAvg;
         eHemisphere liResult = eHemisphere.Undefined;
         if (Arrays.Average(aValues, out lfAvg))
         {
            if (lfAvg < 0)
            {
               liResult = eHemisphere.South;
            }
            else
            {
               liResult = eHemisphere.North;
            }
         }

         return liResult;
      }

      /// <summary>
      /// Determines the hemisphere based on the average value of the given latitudes.
      /// </summary>
      /// <param name="aValues">The values whose hemisphere is to be determined.</param>
      /// <returns>
      /// <see cref="eHemisphere.Undefined"/> when the list is empty;
      /// <see cref="eHemisphere.North"/> when the average latitude is greater than or equal to zero;
      /// <see cref="eHemisphere.South"/> when the average latitude is less than zero.
      /// </returns>
      public static eHemisphere HemisphereFromLatitudes(ArraySegment<Double> aValues)
      {
         Double lfAvg;
         eHemisphere liResult = eHemisphere.Undefined;
         if (Arrays.Average(aValues, out lfAvg))
         {
            if (lfAvg < 0)
            {
               liResult = eHemisphere.South;
            }
            else
            {
               liResult = eHemisphere.North;
            }
         }

         return liResult;
      }

      /// <summary>
      /// Determines the UTM zone based on the given longitude.
      /// </summary>
      /// <param name="longitude">The value whose UTM zone is to be determined.</param>
      /// <returns>
      /// Zero when the given longitude is invalid;
      /// Otherwise a value between 1 and 60, inclusive, representing the UTM zone.
      /// </returns>
      public static Int32 UTMZoneFromLongitude(Double longitude)
      {
         // Out-of-range longitudes map to 0, which FromUTMZoneID does not match and so turns into
         // null.
         if ((longitude < -180) || (longitude > 180))
         {
            return 0;
         }

         // Without this check, -180 would still give 1 + floor(0/6) = 1, so it only states the
         // edge case plainly.
         if (longitude == -180)
         {
            return 1;
         }

         // 180 is needed because the formula would give 1 + floor(360/6) = 61; pinning it to 60
         // keeps the result in 1..60. Example: -75 gives 1 + floor(105/6) = 18.
         if (longitude == 180)
         {
            return 60;
         }

         return 1 + (Int32)Math.Floor((longitude + 180) / 6);
      }

      /// <summary>
      /// Determines the UTM zone based on the average of the longitudes of the given locations.
      /// </summary>
      /// <param name="afLongitudes">The locations whose UTM zone is to be determined.</param>
      /// <returns>
      /// Zero when the list is empty;
      /// Otherwise a value between 1 and 60, inclusive, representing the UTM zone of the average longitude.
      /// </returns>
      public static Int32 UTMZoneFromLongitudes(Double[] afLongitudes)
      {
         Double lfAvg = 0;
         // Averaging longitudes across the antimeridian gives a middle value; for example, 179 and
         // -179 average to 0, which is zone 31.
         if (Arrays.Average(afLongitudes,ref lfAvg))
         {
            return UTMZoneFromLongitude(lfAvg);
         }

         return 0;
      }

      /// <summary>
      /// Determines the UTM zone based on the average of the longitudes of the given locations.
      /// </summary>
      /// <param name="aLongitudes">The locations whose UTM zone is to be determined.</param>
      /// <returns>
      /// Zero when the list is empty;
      /// Otherwise a value between 1 and 60, inclusive, representing the UTM zone of the average longitude.
      /// </returns>
      public static Int32 UTMZoneFromLongitudes(ArraySegment<Single> aLongitudes)
      {
         Single lfAvg;
         if (Arrays.Average(aLongitudes, out lfAvg))
         {
            // The Single average is widened to Double before the zone is worked out.
            return UTMZoneFromLongitude(lfAvg);
         }

         return 0;
      }

      /// <summary>
      /// Determines the UTM zone based on the average of the longitudes of the given locations.
      /// </summary>
      /// <param name="aLongitudes">The locations whose UTM zone is to be determined.</param>
      /// <returns>
      /// Zero when the list is empty;
      /// Otherwise a value between 1 and 60, inclusive, representing the UTM zone of the average longitude.
      /// </returns>
      public static Int32 UTMZoneFromLongitudes(ArraySegment<Double> aLongitudes)
      {
         Double lfAvg;
         if (Arrays.Average(aLongitudes, out lfAvg))
         {
            return UTMZoneFromLongitude(lfAvg);
         }

         return 0;
      }

      /// <summary>
      /// Converts a text value into degrees, separated by degrees, minutes, and seconds.
      /// </summary>
      /// <param name="asText">The text corresponding to the degree value.</param>
      /// <returns>The degrees as a numeric value.</returns>
      public static Double DMStoDegrees(String asText)
      {
         Double lfResult = Double.NaN;

         try
         {
            // Parts are separated by single spaces, so repeated spaces produce empty parts that
            // fail to parse and give NaN.
            String[] laText = asText.Split(' ');
            // The current culture decides the decimal separator, so the same text can parse
            // differently on other machines.
            lfResult = Convert.ToDouble(laText[0], CultureInfo.CurrentCulture);
            // Only exactly three parts are combined; two parts, or more than three, return just
            // the degree part.
            if (laText.Length == 3)
            {
               // A negative degree value, -0 included, pulls minutes and seconds away from zero;
               // for example, "-45 30 0" gives -45.5 and "-0 30 0" gives -0.5.
               if (Double.IsNegative(lfResult))
               {
                  lfResult = lfResult - (Convert.ToDouble(laText[1], CultureInfo.CurrentCulture) / 60) - (Convert.ToDouble(laText[2], CultureInfo.CurrentCulture) / 3600);
               }
               else
               {
                  lfResult = lfResult + (Convert.ToDouble(laText[1], CultureInfo.CurrentCulture) / 60) + (Convert.ToDouble(laText[2], CultureInfo.CurrentCulture) / 3600);
               }
            }
         }
         catch
         {
            // If for some reason an exception occurs, ignore it and return NaN.
            lfResult = Double.NaN;
         }

         // Null input, unparsable text or an empty string all end here as NaN, through the catch.
         return lfResult;
      }

      #endregion
   }
}
