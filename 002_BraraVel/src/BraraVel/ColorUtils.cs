/*
 * Converts between a packed 32-bit ARGB value and a Color, with alpha in the top byte and blue in
 * the low byte. The two methods are inverses of each other.
 */
using System.Windows.Media;

namespace BraraVel {
  public class ColorUtils {
    public static Color Uint32ToWPFColor(uint argb) {
        // Each channel is masked, then shifted down. For example, 0x80FF0000 gives A=128, R=255,
        // G=0 and B=0.
        byte A = (byte)((argb & 0xff000000) >> 24);
        byte R = (byte)((argb & 0x00ff0000) >> 16);
        byte G = (byte)((argb & 0x0000ff00) >> 8);
        byte B = (byte)((argb & 0x000000ff));
        return Color.FromArgb(A, R, G, B);
    }

    public static uint WPFColorToUInt32(Color c) {
      uint result = (uint)((
        ((int) c.R) << 16 | 
        ((int) c.G) << 8  | 
        ((int) c.B) | 
        ((int) c.A) << 24
        ) & 0xffffffff);
      return result;
    }
  }
}
