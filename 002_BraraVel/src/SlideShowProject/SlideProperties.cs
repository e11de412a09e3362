/*
 * Groups of visual settings for a slide: background, shadow, picture adornment, text and shape.
 * Each group derives from BaseProperties. Its constructor calls Init to reset every value to the
 * class defaults, and Assign copies the values from another instance of the same group.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System;
using BraraVel;

namespace SlideShowProject {
  /// <summary>
  /// Init restores defaults. Each derived constructor calls it, so a new instance never starts with
  /// unset properties.
  /// </summary>
  public abstract class BaseProperties {
    public abstract void Init();
  }

  public class BackgroundProperties: BaseProperties {
    public static readonly Color DefaultFillColor = Colors.Black;
    public static readonly Brush DefaultFillBrush = new SolidColorBrush(DefaultFillColor);

    public static readonly Color DefaultGradientBeginColor = Colors.Black;
    public static readonly Color DefaultGradientEndColor = Colors.Blue;
    public static readonly double DefaultGradientAngle =  0;
    
    public const PictureViewMode DefaultPictureViewMode = PictureViewMode.Stretch;


    public BackgroundProperties() {
      Init();
    }

    public override void Init() {
      // This assigns the shared static brush, so every BackgroundProperties after Init refers to
      // the same SolidColorBrush object.
      FillBrush = DefaultFillBrush;
    }

    public Brush FillBrush { get; set; }
  }


  public class ShadowProperties: BaseProperties {
    public const bool DefaultDropShadow = false;
    public const double DefaultDepth = 3;
    public const double DefaultDirection = 315;
    public static readonly Color DefaultColor = Colors.Black;
    public const double DefaultBlurRadius = 5;  

    public ShadowProperties() {
      Init();
    }

    /// <summary>
    /// Depth and BlurRadius are set from literals equal to DefaultDepth and DefaultBlurRadius, so
    /// editing those constants does not change what Init sets.
    /// </summary>
    public override void Init() {
      DropShadow = false;
      Depth = 3;
      Direction = DefaultDirection;
      Color = DefaultColor;
      BlurRadius = 5.0;
    }    

    /// <summary>
    /// Color is a struct and is copied by value; all five values are taken from Source.
    /// </summary>
    public void Assign(ShadowProperties Source) {
      DropShadow = Source.DropShadow;
      Depth = Source.Depth;
      Direction = Source.Direction;
      Color = Source.Color;
      BlurRadius = Source.BlurRadius;
    }    

    public Boolean DropShadow { get; set; }

    public double Depth { get; set; }

    public double Direction { get; set; }
    
    public Color Color { get; set; }

    public double BlurRadius { get; set; }
  }
  
  
  public class PictureAdornmentProperties: BaseProperties {
    /// <summary>
    /// Arguments are alpha, red, green, blue. The border color is opaque, and the padding color is
    /// white with alpha 160, so it is partly transparent.
    /// </summary>
    public static readonly Color    DefaultBorderColor    = Color.FromArgb(255, 95, 158, 160);
    public static readonly Brush    DefaultBorderBrush    = new SolidColorBrush(DefaultBorderColor);
    public static readonly Color    DefaultPaddingColor   = Color.FromArgb(160, 255, 255, 255);
    public static readonly Brush    DefaultPaddingBrush   = new SolidColorBrush(DefaultPaddingColor);
    public const    double          DefaultMarginSize     = 20;
    public const    double          DefaultPaddingSize    = 20;
    public const    double          DefaultBorderSize     = 1;


    public PictureAdornmentProperties() {
      // The shadow object must exist before Init runs, because Init calls ShadowProperties.Init
      // and the setter writes into this same object.
      shadowProperties = new ShadowProperties();
      Init();
    }

    public override void Init() {   
      Margin                = new Thickness(DefaultMarginSize);
      Padding               = new Thickness(DefaultPaddingSize);
      BorderThickness       = new Thickness(DefaultBorderSize);
      BorderBrush           = DefaultBorderBrush;
      PaddingBrush          = DefaultPaddingBrush;
      ShadowProperties.Init();
    }

    /// <summary>
    /// Brushes are shared by reference, not cloned. The shadow line goes through the setter, so
    /// this instance keeps its own shadow object and only its values are copied.
    /// </summary>
    public void Assign(PictureAdornmentProperties Source) {
      Margin                = Source.Margin;
      Padding               = Source.Padding;
      BorderThickness       = Source.BorderThickness;
      BorderBrush           = Source.BorderBrush;
      PaddingBrush          = Source.PaddingBrush;
      ShadowProperties      = Source.ShadowProperties;
    }

    public Thickness Margin { get; set; }

    public Thickness Padding { get; set; }

    public Thickness BorderThickness { get; set; }

    public Brush BorderBrush { get; set; }

    public Brush PaddingBrush { get; set; }

    private ShadowProperties shadowProperties; 
    /// <summary>
    /// The owned shadow object is never replaced. Setting the property copies values into it
    /// through Assign, so references taken from the getter stay current. Setting null throws inside
    /// Assign.
    /// </summary>
    public ShadowProperties ShadowProperties {
      get {
        return shadowProperties;
      }
      set {
        shadowProperties.Assign(value);
      }
    }
  }   
  

  public class TextProperties: BaseProperties {
    public const string             DefaultFontName  = "Tahoma";
    public const double             DefaultFontSize  = 16;
    public static readonly FontWeight  DefaultFontWeight = FontWeights.Bold;
    public static readonly FontStyle   DefaultFontStyle = FontStyles.Normal;
    public static readonly Color  DefaultForeColor   = Colors.Yellow;
    

    public TextProperties() {
      Init();
    }

    /// <summary>
    /// Resets the font to Tahoma, 16, bold, normal style and yellow.
    /// </summary>
    public override void Init() {
      FontName = DefaultFontName;
      FontSize = DefaultFontSize;
      FontWeight = DefaultFontWeight;
      FontStyle = DefaultFontStyle;
      ForeColor = DefaultForeColor;
    }
    
    /// <summary>
    /// FontName is a string and the rest are value types, so after this no member refers to
    /// anything owned by Source.
    /// </summary>
    public void Assign(TextProperties Source) {
      FontName = Source.FontName;
      FontSize = Source.FontSize;
      FontWeight = Source.FontWeight;
      FontStyle = Source.FontStyle;
      ForeColor = Source.ForeColor;
    }

    public string FontName { get; set; }

    public double FontSize { get; set; }

    public FontWeight FontWeight { get; set; }

    public FontStyle FontStyle { get; set; }

    public Color ForeColor { get; set; }
  }


  public class ShapeProperties: BaseProperties {
    /// <summary>
    /// Both colors have alpha 192 out of 255, so they are partly transparent.
    /// </summary>
    public static readonly Color DefaultFillColor = Color.FromArgb(192, 135, 206, 235);
    public static readonly Color DefaultLineColor = Color.FromArgb(192, 255, 255, 255);
    public static readonly Brush DefaultFillBrush = new SolidColorBrush(DefaultFillColor);
    public static readonly Brush DefaultLineBrush = new SolidColorBrush(DefaultLineColor);
    public const bool DefaultDrawShape = true;
    public const double DefaultLineThickness = 0.0;
    public const double DefaultCornerRadius = 5.0;
    

    public ShapeProperties() {
      Init();
    }

    public override void Init() {
      DrawShape = DefaultDrawShape;
      LineThickness = DefaultLineThickness;
      CornerRadius = DefaultCornerRadius;
      // FillBrush and LineBrush are shared static brushes, as in BackgroundProperties.
      FillBrush = DefaultFillBrush;
      LineBrush = DefaultLineBrush;
    }

    /// <summary>
    /// Brushes are copied by reference, so both instances then share the same brush objects.
    /// </summary>
    public void Assign(ShapeProperties Source) {
      DrawShape = Source.DrawShape;
      LineThickness = Source.LineThickness;
      CornerRadius = Source.CornerRadius;
      FillBrush = Source.FillBrush;
      LineBrush = Source.LineBrush;
    }

    public Boolean DrawShape { get; set; }

    public Double LineThickness { get; set; }

    public Double CornerRadius { get; set; }

    public Brush FillBrush { get; set; }

    public Brush LineBrush { get; set; }
  }  
}
