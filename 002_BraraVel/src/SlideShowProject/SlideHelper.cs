using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace SlideShowProject {

  /// <summary>
  /// Builds the visual parts that the project reader and the slide loader share: shadows, caption
  /// shapes, caption text and the frame around a slide picture.
  /// </summary>
  public static class SlideHelper {
    /// <summary>
    /// Null when the shadow is switched off, so the element is drawn without an effect.
    /// </summary>
    public static Effect CreateDropShadowEffect(ShadowProperties ShadowProperties) {
      if (!ShadowProperties.DropShadow) {
        return null;
      }
      return new DropShadowEffect() {
        ShadowDepth = ShadowProperties.Depth,
        Direction = ShadowProperties.Direction,
        Color = ShadowProperties.Color,
        BlurRadius = ShadowProperties.BlurRadius
      };
    }

    /// <summary>
    /// Gives the border the caption's shape when DrawShape is set; otherwise the border stays bare.
    /// </summary>
    public static void SetupCaptionBorder(ShapeProperties ShapeProperties, Border Border) {
      if (ShapeProperties.DrawShape) {
        Border.Background = ShapeProperties.FillBrush;
        Border.BorderBrush = ShapeProperties.LineBrush;
        Border.BorderThickness = new Thickness(ShapeProperties.LineThickness);
        Border.CornerRadius = new CornerRadius(ShapeProperties.CornerRadius);
      }
    }

    /// <summary>
    /// Null for an empty caption. Otherwise a border, placed by the caption's alignment and margin,
    /// holding the text. Dpi is the resolution the font size was stored at; at 96 it is used as it
    /// is.
    /// </summary>
    public static FrameworkElement CreateCaptionContent(string Caption, CaptionProperties CaptionProperties, double Dpi) {
      if (string.IsNullOrEmpty(Caption)) {
        return null;
      }
      TextProperties TextProperties = CaptionProperties.TextProperties;
      var TextBlock = new TextBlock() {
        Text = Caption,
        FontFamily = new FontFamily(TextProperties.FontName),
        FontSize = TextProperties.FontSize * 96.0 / Dpi,
        FontWeight = TextProperties.FontWeight,
        FontStyle = TextProperties.FontStyle,
        Foreground = new SolidColorBrush(TextProperties.ForeColor),
        TextAlignment = CaptionProperties.TextAlignment,
        TextWrapping = CaptionProperties.TextWrapping,
        Effect = CreateDropShadowEffect(CaptionProperties.ShadowProperties)
      };
      var Border = new Border() {
        Child = TextBlock,
        HorizontalAlignment = CaptionProperties.HorzAlignment,
        VerticalAlignment = CaptionProperties.VertAlignment,
        Margin = CaptionProperties.Margin
      };
      SetupCaptionBorder(CaptionProperties.ShapeProperties, Border);
      return Border;
    }

    /// <summary>
    /// Frames a slide picture: margin, padding, border, the padding brush behind the picture and
    /// the picture's shadow.
    /// </summary>
    public static void SetupSlideAdornments(PictureAdornmentProperties PictureAdornmentProperties, Border Border) {
      Border.Margin = PictureAdornmentProperties.Margin;
      Border.Padding = PictureAdornmentProperties.Padding;
      Border.BorderThickness = PictureAdornmentProperties.BorderThickness;
      Border.BorderBrush = PictureAdornmentProperties.BorderBrush;
      Border.Background = PictureAdornmentProperties.PaddingBrush;
      Border.Effect = CreateDropShadowEffect(PictureAdornmentProperties.ShadowProperties);
    }
  }
}
