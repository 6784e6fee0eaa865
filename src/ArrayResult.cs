/*
 * Carries the X and Y coordinate arrays of one conversion together with its outcome, any exception
 * and its spatial reference. The size constructor allocates zeroed arrays marked Failed. The array
 * constructor stores the given arrays without copying and marks them Success.
 */
using System;

namespace LORDATIX.GeoFramework
{
   public struct ArrayResult
   {
      #region Attributes

      public double[] X { get; set; }

      public double[] Y { get; set; }

      public eConversionResult Result { get; set; }

      public Exception Exception { get; set; }

      public SpatialReferenceSystem SpatialReference { get; set; }

      public int Length { get; }

      #endregion

      public ArrayResult(int aiSize)
      {
         X = new double[aiSize];
         Y = new double[aiSize];
         Length = aiSize;
         Result = eConversionResult.Failed;
         Exception = null;
         SpatialReference = null;
      }

      public ArrayResult(double[] afX, double[] afY)
      {
         X = afX;
         Y = afY;
         // Length is taken from afX alone.
         Length = afX.Length;
         Result = eConversionResult.Success;
         Exception = null;
         SpatialReference = null;
      }
   }
}
