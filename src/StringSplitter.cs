using System;

namespace LORDATIX.GeoFramework
{
   /// <summary>
   /// Splits lines of text into a caller's array of fields, reusing the array for every line.
   /// </summary>
   public sealed class StringSplitter
   {
      private readonly String[] maFields;
      private readonly Char mcSeparator;

      /// <summary>
      /// Initializes a new instance of the <see cref="StringSplitter"/> class.
      /// </summary>
      /// <param name="aoFields">The array receiving the fields of each line.</param>
      /// <param name="acSeparator">The character separating the fields.</param>
      public StringSplitter(String[] aoFields, Char acSeparator)
      {
         maFields = aoFields;
         mcSeparator = acSeparator;
      }

      /// <summary>
      /// Writes the fields of the text into the array in order; slots past the last field get
      /// String.Empty and fields past the array's length are dropped.
      /// </summary>
      /// <param name="asText">The text to split.</param>
      public void Split(String asText)
      {
         String[] laParts = asText.Split(mcSeparator);

         for (Int32 liIndex = 0; liIndex < maFields.Length; liIndex++)
         {
            maFields[liIndex] = (liIndex < laParts.Length) ? laParts[liIndex] : String.Empty;
         }
      }
   }
}
