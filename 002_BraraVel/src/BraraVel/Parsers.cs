/*
 * Parses strings into numbers, sizes, colors and item arrays. On bad input each method returns the
 * caller's default instead of throwing.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Globalization;

namespace BraraVel {
  public static class Parsers {
    public static double ParseDouble(string S, double DefaultValue) {
      double result;
      // The US culture is used so that '.' is always the decimal separator, whatever the machine's
      // culture. Thousands separators are not accepted under NumberStyles.Float.
      bool ok = double.TryParse(S, NumberStyles.Float, BraraVel.Utils.UsCultureFormatter, out result);
      if (!ok) result = DefaultValue;
      return result;
    }

    public static int ParseInt32(string S, int DefaultValue) {
      int result;
      // No format provider is given here, so integers are parsed with the current culture, unlike
      // ParseDouble.
      bool ok = int.TryParse(S, out result);
      if (!ok) result = DefaultValue;
      return result;
    }

    public static long ParseInt64(string S, long DefaultValue) {
      long result;
      bool ok = long.TryParse(S, out result);
      if (!ok) result = DefaultValue;
      return result;
    }

    public static Size ParseSize(string S, Size DefaultSize) {
      Size result = DefaultSize;
      // Expects "width;height", for example "640;480". Each half that fails falls back to its own
      // default. Any other number of parts returns DefaultSize unchanged.
      string[] Pair = S.Split(';');
      if (Pair.Length == 2) {
        result.Width = ParseDouble(Pair[0], result.Width);
        result.Height = ParseDouble(Pair[1], result.Height);
      }
      return result;
    }

    public static Color ParseColor(string S, Color DefaultColor) {
      try {
        // Expects "#AARRGGBB". The first character is skipped. A string that is too short or has a
        // non-hex pair throws, and the catch below turns that into DefaultColor.
        return Color.FromArgb(
          byte.Parse(S.Substring(1, 2), NumberStyles.HexNumber),
          byte.Parse(S.Substring(3, 2), NumberStyles.HexNumber),
          byte.Parse(S.Substring(5, 2), NumberStyles.HexNumber),
          byte.Parse(S.Substring(7, 2), NumberStyles.HexNumber)
        );
      } catch {
        return DefaultColor;
      }
    }

    public static string[] ParseSet(string s) {
      // "[a,b,c]" yields {"a","b","c"}. Empty pieces are dropped, but spaces around items are
      // kept.
      char[] delimiters = new char[] { '[', ']', ',' };
      return s.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
    }    
  }
}
