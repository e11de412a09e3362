// Stand-in for the Silverlight plug-in's System.Windows.Media, .Media.Imaging and .Media.Effects:
// colours, brushes, fonts, picture sources and the drop shadow, as plain values. Nothing is drawn
// or decoded.
using System;
using System.Collections.Generic;
using System.IO;

namespace System.Windows.Media {
  public struct Color {
    public byte A { get; set; }
    public byte R { get; set; }
    public byte G { get; set; }
    public byte B { get; set; }

    public static Color FromArgb(byte a, byte r, byte g, byte b) {
      return new Color() { A = a, R = r, G = g, B = b };
    }

    public override string ToString() {
      return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", A, R, G, B);
    }
  }

  public static class Colors {
    public static Color Black { get { return Color.FromArgb(255, 0, 0, 0); } }
    public static Color Blue { get { return Color.FromArgb(255, 0, 0, 255); } }
    public static Color Yellow { get { return Color.FromArgb(255, 255, 255, 0); } }
  }

  public abstract class Brush {
  }

  public class SolidColorBrush: Brush {
    public SolidColorBrush(Color AColor) {
      Color = AColor;
    }

    public Color Color { get; set; }
  }

  public class GradientStop {
    public Color Color { get; set; }
    public double Offset { get; set; }
  }

  public class LinearGradientBrush: Brush {
    public Point EndPoint { get; set; } = new Point(1, 1);
    public List<GradientStop> GradientStops { get; } = new List<GradientStop>();
  }

  public enum Stretch { None, Fill, Uniform, UniformToFill }

  public enum AlignmentX { Left, Center, Right }

  public enum AlignmentY { Top, Center, Bottom }

  public abstract class ImageSource {
  }

  public class ImageBrush: Brush {
    public ImageSource ImageSource { get; set; }
    public Stretch Stretch { get; set; } = Stretch.Fill;
    public AlignmentX AlignmentX { get; set; } = AlignmentX.Center;
    public AlignmentY AlignmentY { get; set; } = AlignmentY.Center;
  }

  public class FontFamily {
    public FontFamily(string ASource) {
      Source = ASource;
    }

    public string Source { get; private set; }
  }
}

namespace System.Windows.Media.Imaging {
  /// <summary>
  /// Keeps its address, or the bytes given to SetSource; nothing is decoded.
  /// </summary>
  public class BitmapImage: ImageSource {
    public BitmapImage() {
    }

    public BitmapImage(Uri AUriSource) {
      UriSource = AUriSource;
    }

    public Uri UriSource { get; set; }

    /// <summary>
    /// The bytes that SetSource was given, null before.
    /// </summary>
    public byte[] SourceBytes { get; private set; }

    /// <summary>
    /// In this stub SetSource only copies the stream's bytes into SourceBytes and decodes nothing,
    /// unlike Silverlight, which decodes the picture from the stream.
    /// </summary>
    public void SetSource(Stream StreamSource) {
      var Buffer = new MemoryStream();
      StreamSource.CopyTo(Buffer);
      SourceBytes = Buffer.ToArray();
    }
  }
}

namespace System.Windows.Media.Effects {
  public abstract class Effect {
  }

  public class DropShadowEffect: Effect {
    public double ShadowDepth { get; set; } = 5;
    public double Direction { get; set; } = 315;
    public Color Color { get; set; } = Colors.Black;
    public double BlurRadius { get; set; } = 5;
  }
}
