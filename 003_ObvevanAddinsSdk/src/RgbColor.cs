/*
 * Value type for an RGB color with one byte per channel, compared channel by channel. Equals,
 * GetHashCode and both operators agree, so equal colors hash alike.
 */
using System;

namespace Obvevan.Addins.Sdk
{
   [Serializable]
   public struct RgbColor : IEquatable<RgbColor>
   {
      public RgbColor(byte red, byte green, byte blue) : this()
      {
         Red = red;
         Green = green;
         Blue = blue;
      }

      public byte Red { get; set; }
      public byte Green { get; set; }
      public byte Blue { get; set; }

      public bool Equals(RgbColor other)
      {
         return other.Red == Red &&
                other.Green == Green &&
                other.Blue == Blue;
      }

      public RgbColor Clone()
      {
         return new RgbColor(Red, Green, Blue);
      }

      public override bool Equals(object obj)
      {
         if (ReferenceEquals(null, obj)) return false;
         // Only a boxed RgbColor can be equal; null and any other type give false.
         if (obj.GetType() != typeof (RgbColor)) return false;
         return Equals((RgbColor) obj);
      }

      public override int GetHashCode()
      {
         unchecked
         {
            // Each step multiplies by 397 and XORs in the next byte. For (1, 2, 3): 1, then 1*397
            // ^ 2 = 399, then 399*397 ^ 3 = 158400.
            int result = Red.GetHashCode();
            result = (result*397) ^ Green.GetHashCode();
            result = (result*397) ^ Blue.GetHashCode();
            return result;
         }
      }

      public static bool operator ==(RgbColor left, RgbColor right)
      {
         // Calls object.Equals, which boxes both values and ends in the override above.
         return Equals(left, right);
      }

      public static bool operator !=(RgbColor left, RgbColor right)
      {
         return !Equals(left, right);
      }
   }
}
