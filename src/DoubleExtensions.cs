using System;

namespace LORDATIX.GeoFramework
{
   /// <summary>
   /// Provides extension methods for Double values.
   /// </summary>
   public static class DoubleExtensions
   {
      /// <summary>
      /// Returns whether or not the value is a finite number.
      /// </summary>
      /// <param name="afValue">The value to validate.</param>
      /// <returns>False for NaN and for either infinity; true otherwise.</returns>
      public static Boolean IsValid(this Double afValue)
      {
         return Double.IsFinite(afValue);
      }
   }
}
