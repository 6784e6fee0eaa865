using System;

namespace LORDATIX.GeoFramework
{
   /// <summary>
   /// Provides helper functions for arrays of values.
   /// </summary>
   public static class Arrays
   {
      /// <summary>
      /// Computes the arithmetic mean of the given values.
      /// </summary>
      /// <param name="afValues">The values to average.</param>
      /// <param name="afAverage">Receives the average; left as it was when there is nothing to average.</param>
      /// <returns>False when the array is null or empty; true otherwise.</returns>
      public static Boolean Average(Double[] afValues, ref Double afAverage)
      {
         if ((afValues == null) || (afValues.Length == 0))
         {
            return false;
         }

         return Average(new ArraySegment<Double>(afValues), out afAverage);
      }

      /// <summary>
      /// Computes the arithmetic mean of the given values.
      /// </summary>
      /// <param name="aValues">The values to average.</param>
      /// <param name="afAverage">Receives the average, or zero when there is nothing to average.</param>
      /// <returns>False when the segment is empty; true otherwise.</returns>
      public static Boolean Average(ArraySegment<Single> aValues, out Single afAverage)
      {
         Double lfSum = 0;

         afAverage = 0;
         if (aValues.Count == 0)
         {
            return false;
         }

         foreach (Single lfValue in aValues)
         {
            lfSum += lfValue;
         }

         afAverage = (Single)(lfSum / aValues.Count);
         return true;
      }

      /// <summary>
      /// Computes the arithmetic mean of the given values.
      /// </summary>
      /// <param name="aValues">The values to average.</param>
      /// <param name="afAverage">Receives the average, or zero when there is nothing to average.</param>
      /// <returns>False when the segment is empty; true otherwise.</returns>
      public static Boolean Average(ArraySegment<Double> aValues, out Double afAverage)
      {
         Double lfSum = 0;

         afAverage = 0;
         if (aValues.Count == 0)
         {
            return false;
         }

         foreach (Double lfValue in aValues)
         {
            lfSum += lfValue;
         }

         afAverage = lfSum / aValues.Count;
         return true;
      }
   }
}
