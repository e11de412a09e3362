using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Collections.Generic;
using System.Windows.Resources;
using System.Xml.Linq;
using System.Windows.Interop;
using System.Windows.Media.Effects;
using System.Runtime.InteropServices;
using System.Windows.Browser;

using BraraVel;
using BraraVel.TypeConverters;
using System.Windows.Controls.Primitives;
using SlideShowProject;

#region 

namespace SlideShowProject
{
  #region Slides

  public class SlideItem
  {
    public SlideItem(SlideList ASlideList)
    {
      SlideList = ASlideList;
      SlideProperties = new SlideProperties();
    }

    /// <summary>
    /// The slide's start time is the sum of the durations of all slides before it in the list. A
    /// slide with no list starts at zero. This costs O(n) per call.
    /// </summary>
    public TimeSpan CalcTransitionPosition()
    {
      TimeSpan T = TimeSpan.Zero;
      if (SlideList != null)          
        for (int i = 0; i < Index; i++)
          T += SlideList[i].SlideProperties.Duration;
      return T;
    }

    public SlideList SlideList { get; set; }

    /// <summary>
    /// Returns -1 when the slide is not attached to any list. Lookup goes through IndexOf, so it is
    /// O(n) on each access.
    /// </summary>
    public int Index
    {
      get { return SlideList == null ? -1 : SlideList.IndexOf(this); }
    }

    public SlideItem NextSlideItem
    {
      get 
      {
        int NIndex = Index;
        // Returns null for the last slide and for a detached one.
        return SlideList == null || NIndex >= SlideList.Count - 1 ? null : SlideList[NIndex + 1];
      }
    }

    public SlideItem PrevSlideItem
    {
      get
      {
        int NIndex = Index;
        // Returns null for the first slide and for a detached one.
        return SlideList == null || NIndex <= 0 ? null : SlideList[NIndex - 1];
      }
    }

    public string ImageFilePath { get; set; }
    public string Caption {get; set;}
    public SlideProperties SlideProperties { get; set; }
  }

  public class SlideProperties
  {
    public const AdvanceType DefaultAdvanceType = AdvanceType.Automatic;
    public const PictureViewMode DefaultPictureViewMode = PictureViewMode.Fit;
    public static readonly TimeSpan DefaultDuration = TimeSpan.FromSeconds(5.0);

    public SlideProperties()
    {
      MotionEffectProperties = new MotionEffectProperties();
      TransitionEffectProperties = new TransitionEffectProperties();
      CaptionProperties = new CaptionProperties();
      BackgroundProperties = new BackgroundProperties();
      PictureAdornmentProperties = new PictureAdornmentProperties();
      Init();
    }

    public void Init()
    {
      AdvanceType = AdvanceType.Automatic;
      PictureViewMode = PictureViewMode.Fit;
      Duration = DefaultDuration;
      MotionEffectProperties.Init();
      TransitionEffectProperties.Init();
      CaptionProperties.Init();
      BackgroundProperties.Init();
      PictureAdornmentProperties.Init();
    }

    public AdvanceType AdvanceType { get; set; }
    public PictureViewMode PictureViewMode { get; set; }
    public TimeSpan Duration { get; set; }
    public MotionEffectProperties MotionEffectProperties { get; set; }
    public TransitionEffectProperties TransitionEffectProperties { get; set; }
    public CaptionProperties CaptionProperties { get; set; }
    public BackgroundProperties BackgroundProperties { get; set; }
    public PictureAdornmentProperties PictureAdornmentProperties { get; set; }
  }

  public class SlideList : List<SlideItem>
  {
    public SlideList() : base()
    {
    }
  }

  public class FrameworkElementList : List<FrameworkElement>
  {
    public FrameworkElementList() : base()
    {
    }
  }

  public class SoundItem
  {
    public SoundItem(SoundList ASoundList)
    {
      SoundList = ASoundList;
    }

    protected SoundList SoundList { get; private set; }
    public string FilePath { get; set; }
  }

  public class SoundList : List<SoundItem>
  {
    public SoundList()
      : base()
    {
    }
  }

  public class SoundProperties
  {
    public SoundProperties()
    {
      SoundList = new SoundList();
    }
    public SoundList SoundList { get; set; }
    public bool AutoRepeat { get; set; }
    public bool AutoShuffle { get; set; }
  }

  public class SlideProject 
  {
    public SlideProject()
    {
      Items = new SlideList();
      SyncSoundProperties = new SoundProperties();
      ProjectProperties = new ProjectProperties();
      GlobalComponentList = new FrameworkElementList();
    }

    public SlideItem CreateSlideItem()
    {
      // The item keeps a reference to the list it joins, which Index and the neighbour lookups
      // need.
      SlideItem SlideItem = new SlideItem(Items);
      Items.Add(SlideItem);
      return SlideItem;
    }

    public TimeSpan CalcDuration()
    {
      TimeSpan T = TimeSpan.Zero;
      foreach (SlideItem SlideItem in Items)
        T += SlideItem.SlideProperties.Duration;
      return T;
    }

    /// <summary>
    /// Finds the slide whose interval [start, start + Duration) contains Position. It returns null
    /// past the end and for slides of zero duration. It recomputes each start, so it is O(n²).
    /// </summary>
    public SlideItem PositionToSlide(TimeSpan Position)
    {
      TimeSpan TransitionPosition, SlideEnd;

      foreach (SlideItem SlideItem in Items)
      {
        TransitionPosition = SlideItem.CalcTransitionPosition();
        SlideEnd = TransitionPosition + SlideItem.SlideProperties.Duration;
        if (Position >= TransitionPosition && Position < SlideEnd)
          return SlideItem;
      }
      return null;
    }

    /// <summary>
    /// Rebuilds the list in random order. Each item's SlideList is repointed to the new list,
    /// because Index and Next/Prev rely on that back reference.
    /// </summary>
    public void ShuffleItems()
    {
      Random R = new Random();
      SlideList TmpItems = new SlideList();
      while (Items.Count > 0)
      {
        int Index = R.Next(Items.Count);
        SlideItem SlideItem = Items[Index];
        Items.RemoveAt(Index);
        SlideItem.SlideList = TmpItems;
        TmpItems.Add(SlideItem);
      }
      // Items is replaced by a new instance, so anyone holding the old list reference now holds an
      // empty list.
      Items = TmpItems;
    }

    public SlideList Items {get; set;}
    public SoundProperties SyncSoundProperties { get; set; }
    public ProjectProperties ProjectProperties { get; set; }
    public FrameworkElementList GlobalComponentList { get; set; }
  }

  // Effects
  #region Effects

  #region BaseProperties
  public abstract class BaseProperties
  {
    public abstract void Init();
  }
  #endregion

  #region Background
  public class BackgroundProperties : BaseProperties
  {
    // Default values
    public static readonly Color DefaultFillColor = Colors.Black;
    public static readonly Brush DefaultFillBrush = new SolidColorBrush(DefaultFillColor);
    public static readonly Color DefaultGradientBeginColor = Colors.Black;
    public static readonly Color DefaultGradientEndColor = Colors.Blue;
    public static readonly double DefaultGradientAngle = 0.0;
    public const PictureViewMode DefaultPictureViewMode = PictureViewMode.Stretch;
    
    // Lifecycles
    public BackgroundProperties()
    {
      Init();
    }

    // Inherited methods
    public override void Init()
    {
      // A null brush means no slide-specific background has been set.
      FillBrush = null;
    }

    // Properties
    public Brush FillBrush { get; set; }
  }
  #endregion

  #region Shadow
  public class ShadowProperties : BaseProperties
  {
    // Default values
    public static readonly Color DefaultColor = Colors.Black;
    public const bool DefaultDropShadow = false;
    public const double DefaultDepth = 3.0;
    public const double DefaultDirection = 315.0; 
    public const double DefaultBlurRadius = 5.0;
    // Lifecycles
    public ShadowProperties()
    {
      Init();
    }

    // Inherited methods
    public override void Init()
    {
      DropShadow = false;
      Depth = 3.0;
      Direction = DefaultDirection; 
      Color = DefaultColor;
      BlurRadius = 5.0;
    }

    // Utility methods
    public void Assign(ShadowProperties Source)
    {
      DropShadow = Source.DropShadow;
      Depth = Source.Depth;
      Direction = Source.Direction;
      Color = Source.Color;
      BlurRadius = Source.BlurRadius;
    }

    // Properties
    public bool DropShadow { get; set; }
    public double Depth { get; set; }
    public double Direction { get; set; }
    public Color Color { get; set; }
    public double BlurRadius { get; set; }
  }
  #endregion

  #region PictureAdornment
  public class PictureAdornmentProperties : BaseProperties
  {
    // Default values
    public const double DefaultMarginSize = 20.0;
    public const double DefaultPaddingSize = 20.0;
    public const double DefaultBorderSize = 1.0;

    public static readonly Color DefaultBorderColor = Color.FromArgb(255, 95, 158, 160);
    public static readonly Brush DefaultBorderBrush = new SolidColorBrush(DefaultBorderColor);
    public static readonly Color DefaultPaddingColor = Color.FromArgb(160, 255, 255, 255);
    public static readonly Brush DefaultPaddingBrush = new SolidColorBrush(DefaultPaddingColor);

    ShadowProperties shadowProperties;

    // Lifecycles
    public PictureAdornmentProperties()
    {
      // Created before Init, because Init resets this object and the ShadowProperties setter
      // writes into it.
      shadowProperties = new ShadowProperties();
      Init();
    }

    // Inherited methods
    public override void Init()
    {
      Margin = new Thickness(DefaultMarginSize);
      Padding = new Thickness(DefaultPaddingSize);
      BorderThickness = new Thickness(DefaultBorderSize);
      BorderBrush = DefaultBorderBrush;
      PaddingBrush = DefaultPaddingBrush;
      ShadowProperties.Init();
    }

    // Utility methods
    public void Assign(PictureAdornmentProperties Source)
    {
      Margin = Source.Margin;
      Padding = Source.Padding;
      BorderThickness = Source.BorderThickness;
      BorderBrush = Source.BorderBrush;
      PaddingBrush = Source.PaddingBrush;
      // This goes through the property setter, so it copies the shadow values rather than sharing
      // the source's object.
      ShadowProperties = Source.ShadowProperties;
    }

    // Properties
    public Thickness Margin { get; set; }
    public Thickness Padding { get; set; }
    public Thickness BorderThickness { get; set; }
    public Brush BorderBrush { get; set; }
    public Brush PaddingBrush { get; set; }
    /// <summary>
    /// The setter copies the values into the instance it owns rather than replacing it, so the
    /// reference returned by the getter stays valid. A null value fails inside Assign.
    /// </summary>
    public ShadowProperties ShadowProperties 
    {
      get { return shadowProperties; }
      set { shadowProperties.Assign(value); }
    }
  }
  #endregion

  #region TextProperties
  public class TextProperties : BaseProperties
  {
    // Default values
    public static readonly FontWeight DefaultFontWeight = FontWeights.Bold;
    public static readonly FontStyle DefaultFontStyle = FontStyles.Normal;
    public static readonly Color DefaultForeColor = Colors.Yellow;
    public const string DefaultFontName = "Tahoma";
    public const double DefaultFontSize = 16.0;

    // Lifecycles
    public TextProperties()
    {
      Init();
    }

    // Inherited methods
    public override void Init()
    {
      FontName = DefaultFontName;
      FontSize = DefaultFontSize;
      FontWeight = DefaultFontWeight;
      FontStyle = DefaultFontStyle;
      ForeColor = DefaultForeColor;
    }

    public void Assign(TextProperties Source)
    {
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
  #endregion

  #region ShapeProperties
  public class ShapeProperties : BaseProperties
  {
    // Default values
    public static readonly Color DefaultFillColor = Color.FromArgb(192, 135, 206, 235);
    public static readonly Color DefaultLineColor = Color.FromArgb(192, 255, 255, 255);

    public static readonly Brush DefaultFillBrush = new SolidColorBrush(DefaultFillColor);
    public static readonly Brush DefaultLineBrush = new SolidColorBrush(DefaultLineColor);

    public const bool DefaultDrawShape = true;
    public const double DefaultLineThickness = 0.0;
    public const double DefaultCornerRadius = 5.0;
    
    // Lifecycles
    public ShapeProperties()
    {
      Init();
    }

    // Inherited methods
    public override void Init()
    {
      DrawShape = DefaultDrawShape;
      LineThickness = DefaultLineThickness;
      CornerRadius = DefaultCornerRadius;
      FillBrush = DefaultFillBrush;
      LineBrush = DefaultLineBrush;
    }

    public void Assign(ShapeProperties Source)
    {
      DrawShape = Source.DrawShape;
      LineThickness = Source.LineThickness;
      CornerRadius = Source.CornerRadius;
      FillBrush = Source.FillBrush;
      LineBrush = Source.LineBrush;
    }

    public bool DrawShape { get; set; }
    public double LineThickness { get; set; }
    public double CornerRadius { get; set; }
    public Brush FillBrush { get; set; }
    public Brush LineBrush { get; set; }
  }
  #endregion

  #region Caption
  public class CaptionProperties : BaseProperties
  {
    // Default values
    public const HorizontalAlignment DefaultHorzAlignment = HorizontalAlignment.Center;
    public const VerticalAlignment DefaultVertAlignment = VerticalAlignment.Bottom;
    public const TextAlignment DefaultTextAlignment = TextAlignment.Center;
    public const TextWrapping DefaultTextWrapping = TextWrapping.NoWrap;
    public const double DefaultMarginSize = 10.0;

    // Lifecycles
    public CaptionProperties()
    {
      Init();
    }

    // Inherited methods
    public override void Init()
    {
      HorzAlignment = DefaultHorzAlignment;
      VertAlignment = DefaultVertAlignment;
      TextAlignment = DefaultTextAlignment;
      TextWrapping = DefaultTextWrapping;
      Margin = new Thickness(DefaultMarginSize);
      // Init creates new sub-objects, so references taken earlier to the old text, shadow and
      // shape settings no longer affect this caption.
      TextProperties = new TextProperties();
      ShadowProperties = new ShadowProperties();
      ShapeProperties = new ShapeProperties();
    }

    // Utility methods
    public void Assign(CaptionProperties Source)
    {
      HorzAlignment = Source.HorzAlignment;
      VertAlignment = Source.VertAlignment;
      TextAlignment = Source.TextAlignment;
      TextWrapping = Source.TextWrapping;
      Margin = Source.Margin;
      // Copies into the existing sub-objects instead of sharing the source's objects.
      TextProperties.Assign(Source.TextProperties);
      ShadowProperties.Assign(Source.ShadowProperties);
      ShapeProperties.Assign(Source.ShapeProperties);
    }

    // Properties
    public HorizontalAlignment HorzAlignment { get; set; }
    public VerticalAlignment VertAlignment { get; set; }
    public TextAlignment TextAlignment { get; set; }
    public TextWrapping TextWrapping { get; set; }
    public Thickness Margin { get; set; }
    public TextProperties TextProperties { get; set; }
    public ShadowProperties ShadowProperties { get; set; }
    public ShapeProperties ShapeProperties { get; set; }
  }
  #endregion

  #region MotionEffect
  public struct MotionEffectPosition
  {
    public double Zoom;
    public double PanHorz;
    public double PanVert;
    public double RotateAngle;

    public MotionEffectPosition(double AZoom, double APanHorz, double APanVert, double ARotateAngle)
    {
      Zoom = AZoom;
      PanHorz = APanHorz;
      PanVert = APanVert;
      RotateAngle = ARotateAngle;
    }
  }

  public struct MotionEffectItem
  {
    public MotionEffectPosition StartingPosition;
    public MotionEffectPosition EndingPosition;
    public TimeSpan Duration;
    public MotionEffectDurationType DurationType;

    public MotionEffectItem(MotionEffectPosition AStartingPosition, MotionEffectPosition AEndingPosition,
      TimeSpan ADuration, MotionEffectDurationType ADurationType)
    {
      StartingPosition = AStartingPosition;
      EndingPosition = AEndingPosition;
      Duration = ADuration;
      DurationType = ADurationType;
    }
  }

  public struct MotionEffectRandomRange
  {
    public MotionEffectPosition StartingFromPosition;
    public MotionEffectPosition StartingToPosition;
    public MotionEffectPosition EndingFromPosition;
    public MotionEffectPosition EndingToPosition;

    public MotionEffectRandomRange(MotionEffectPosition AStartingFromPosition, MotionEffectPosition AStartingToPosition,
      MotionEffectPosition AEndingFromPosition, MotionEffectPosition AEndingToPosition)
    {
      StartingFromPosition = AStartingFromPosition;
      StartingToPosition = AStartingToPosition;
      EndingFromPosition = AEndingFromPosition;
      EndingToPosition = AEndingToPosition;
    }
  }

  public class MotionEffectList : List<MotionEffectItem>
  {
    public MotionEffectList()
      : base()
    {
    }
  }

  public class MotionEffectProperties
  {
    public static readonly TimeSpan DefaultDuration = TimeSpan.FromSeconds(3.0);
    public static readonly MotionEffectPosition DefaultRangeFromPosition = new MotionEffectPosition(1.5, -0.15, -0.1, 0.0);
    public static readonly MotionEffectPosition DefaultRangeToPosition = new MotionEffectPosition(2.3, 0.15, 0.1, 0.0);

    public MotionEffectType EffectType;
    public MotionEffectItem CustomItem;
    public MotionEffectList EffectList;
    public MotionEffectRandomRange RandomRange;

    public MotionEffectProperties()
    {
      Init();
    }

    public MotionEffectProperties(MotionEffectPosition AStartingPosition, MotionEffectPosition AEndingPosition,
        TimeSpan ADuration, MotionEffectDurationType ADurationType)
    {
      Init();
      // Init runs first so the other fields hold their defaults before this becomes a custom
      // motion.
      EffectType = MotionEffectType.Custom;
      CustomItem = new MotionEffectItem(AStartingPosition, AEndingPosition, ADuration, ADurationType);
    }

    public void Init()
    {
      EffectType = MotionEffectType.None;
      CustomItem = new MotionEffectItem();
      EffectList = new MotionEffectList();
      // Starting and ending positions share the same default random range.
      RandomRange = new MotionEffectRandomRange(DefaultRangeFromPosition, DefaultRangeToPosition, DefaultRangeFromPosition, DefaultRangeToPosition);
    }
  }
  #endregion

  #region TransitionEffect
  public class TransitionEffectProperties
  {
    // Default values
    public static readonly TimeSpan DefaultDuration = TimeSpan.FromSeconds(1.5);
    public const TransitionEffectType DefaultType = TransitionEffectType.Random;

    public TransitionEffectProperties()
    {
      Init();
    }

    public void Init()
    {
      Duration = DefaultDuration;
      Type = TransitionEffectType.Random;
      Path = "";
    }

    public TimeSpan Duration { get; set; }
    public TransitionEffectType Type { get; set; }
    public string Path { get; set; }
  }
  #endregion

  #endregion Effects
  #endregion SlideProject


  #region "Project"

  public class ThumbPanelProperties
  {
    // Default values
    public const bool DefaultShowThumbPanel = true;
    public const bool DefaultShowNavPanel = false;

    // Lifecycles
    public ThumbPanelProperties()
    {
      Init();
    }

    public void Init()
    {
      ShowThumbPanel = true;
      ShowNavPanel = false;
    }

    // Properies
    public bool ShowThumbPanel { get; set; }
    public bool ShowNavPanel { get; set; }
  }

  public static class FullScreenCommandsHelper
  {
    /// <summary>
    /// True only when every bit in query is set in item. An empty query is always true.
    /// </summary>
    public static bool HasFlag(this FullScreenCommands item, FullScreenCommands query)
    {
      return (item & query) == query;
    }
  }  

  public class ProjectProperties
  {
    // Default values
    public const bool DefaultShowToolbar = true;
    public const HorizontalAlignment DefaultToolbarHorzAlignment = HorizontalAlignment.Right;
    public const VerticalAlignment DefaultToolbarVertAlignment = VerticalAlignment.Top;
    /// <summary>
    /// The toolbar shows Next, Prev and Pause by default.
    /// </summary>
    public const FullScreenCommands DefaultToolbarCommands = FullScreenCommands.fcNext | FullScreenCommands.fcPrev | FullScreenCommands.fcPause;
    public const bool DefaultAutoRepeat = true;
    public const bool DefaultAutoShuffle = true;
    public const bool DefaultShowCaptions = true;

    // Lifecycles
    public ProjectProperties()
    {
      ThumbPanelProperties = new ThumbPanelProperties();
      CommonSlideProperties = new CommonSlideProperties();
      Init();
    }

    public void Init()
    {
      ShowToolbar = DefaultShowToolbar;
      ToolbarHorzAlignment = DefaultToolbarHorzAlignment;
      ToolbarVertAlignment = DefaultToolbarVertAlignment;
      ToolbarCommands = DefaultToolbarCommands;
      ThumbPanelProperties.Init();
      AutoRepeat = DefaultAutoRepeat;
      AutoShuffle = DefaultAutoShuffle;
      ShowCaptions = DefaultShowCaptions;
      CommonSlideProperties.Init();
    }

    // Properties
    public bool ShowToolbar { get; set; }
    public HorizontalAlignment ToolbarHorzAlignment { get; set; }
    public VerticalAlignment ToolbarVertAlignment { get; set; }
    public FullScreenCommands ToolbarCommands { get; set; }
    public ThumbPanelProperties ThumbPanelProperties { get; set; }
    public bool AutoRepeat { get; set; }
    public bool AutoShuffle { get; set; }
    public bool ShowCaptions { get; set; }
    public CommonSlideProperties CommonSlideProperties { get; set; }
  }

  public class CommonSlideProperties
  {
    // Lifecycles
    public CommonSlideProperties()
    {
      BackgroundProperties = new BackgroundProperties();
      Init();
    }

    public void Init()
    {
      BackgroundProperties.Init();
    }

    // Properties
    public BackgroundProperties BackgroundProperties { get; set; }
  }

  #endregion
}
#endregion region

public class GalleryProperties
{
  // Default values
  public const double DefaultStartAngleBegin = -60.0;
  public const double DefaultStartAngleEnd = 60.0;
  public const double DefaultStartScale = 0.3;
  public const double DefaultPauseScale = 1.0;
  public const double DefaultEndScale = 1.3;
  public const bool DefaultBitmapCache = false;

  public readonly TimeSpan DefaultInDuration = TimeSpan.FromSeconds(5.0);
  public readonly TimeSpan DefaultPauseDuration = TimeSpan.FromSeconds(2.0);
  public readonly TimeSpan DefaultOutDuration = TimeSpan.FromSeconds(5.0);

  // Lifecycles
  public GalleryProperties()
  {
    Init();
  }

  public void Init()
  {
    StartAngleBegin = DefaultStartAngleBegin;
    StartAngleEnd = DefaultStartAngleEnd;
    StartScale = DefaultStartScale;
    PauseScale = DefaultPauseScale;
    EndScale = DefaultEndScale;
    InDuration = DefaultInDuration;
    PauseDuration = DefaultPauseDuration;
    OutDuration = DefaultOutDuration;
    BitmapCache = DefaultBitmapCache;
  }

  // Properties
  public double StartAngleBegin { get; set; }
  public double StartAngleEnd { get; set; }
  public double StartScale { get; set; }
  public double PauseScale { get; set; }
  public double EndScale { get; set; }
  public TimeSpan InDuration { get; set; }
  public TimeSpan PauseDuration { get; set; }
  public TimeSpan OutDuration { get; set; }
  public bool BitmapCache { get; set; }
}

public static class GalleryPropertiesReader
{
  /// <summary>
  /// Builds gallery settings from an XML file. Every value that cannot be parsed falls back to the
  /// matching default.
  /// </summary>
  public static GalleryProperties CreateGalleryProperties(string FilePath)
  {
    GalleryProperties GalleryProperties = new GalleryProperties();
    XDocument XConfig = XDocument.Load(FilePath);

    GalleryProperties.StartAngleBegin = Parsers.ParseDouble(
      XConfig.Root.Element("AngleRange").GetAttr("From"), GalleryProperties.DefaultStartAngleBegin);

    GalleryProperties.StartAngleEnd = Parsers.ParseDouble(
      XConfig.Root.Element("AngleRange").GetAttr("To"), GalleryProperties.DefaultStartAngleEnd);
                                                          
    // Scale attributes in the file are percentages, so both the parsed value and the default are
    // divided by 100. For example, "30" gives 0.3, and a missing value falls back to 0.3 * 100 /
    // 100 = 0.3.
    GalleryProperties.StartScale = Parsers.ParseDouble(
      XConfig.Root.Element("Scale").GetAttr("Start"), GalleryProperties.DefaultStartScale * 100)/100;

    GalleryProperties.PauseScale = Parsers.ParseDouble(
      XConfig.Root.Element("Scale").GetAttr("Pause"), GalleryProperties.DefaultPauseScale * 100)/100;

    GalleryProperties.EndScale = Parsers.ParseDouble(
      XConfig.Root.Element("Scale").GetAttr("End"), GalleryProperties.DefaultEndScale * 100)/100;

    // The fallback uses TimeSpan.Seconds, which is only the whole-seconds component. It matches
    // the default only while the default durations are whole seconds under a minute, as the 5 s
    // and 2 s defaults are.
    GalleryProperties.InDuration = TimeSpan.FromSeconds(Parsers.ParseDouble(
      XConfig.Root.Element("Durations").GetAttr("In"), GalleryProperties.DefaultInDuration.Seconds));

    GalleryProperties.PauseDuration = TimeSpan.FromSeconds(Parsers.ParseDouble(
      XConfig.Root.Element("Durations").GetAttr("Pause"), GalleryProperties.DefaultPauseDuration.Seconds));

    GalleryProperties.OutDuration = TimeSpan.FromSeconds(Parsers.ParseDouble(
      XConfig.Root.Element("Durations").GetAttr("Out"), GalleryProperties.DefaultOutDuration.Seconds));

    // BitmapCache is read by a dotted path under the root, not from a direct child element like
    // the other settings.
    GalleryProperties.BitmapCache = BoolStringConverter.Convert(
      XConfig.Root.GetAttrByPath("Tech.BitmapCache"), GalleryProperties.DefaultBitmapCache);

    return GalleryProperties;
  }
}
#region Utils

namespace SlideShowUtils
{
  public struct ScaleValues
  {
    public double ScaleX, ScaleY;
  
    /// <summary>
    /// Returns the scale factors that map DesignSize into ParentSize. Any mode other than the two
    /// handled ones leaves both factors at 1.0. A zero design width or height yields infinity or
    /// NaN.
    /// </summary>
    public static ScaleValues Calc(Size DesignSize, Size ParentSize, FrameFillMode FrameFillMode)
    {
      ScaleValues Result = new ScaleValues { ScaleX = 1.0, ScaleY = 1.0 }, ResultToFrame;
      switch (FrameFillMode)
      {
        // Scales each axis on its own, so the aspect ratio may change.
        case FrameFillMode.StretchToFrame:
          ResultToFrame = new ScaleValues();
          ResultToFrame.ScaleX = ParentSize.Width / DesignSize.Width;
          ResultToFrame.ScaleY = ParentSize.Height / DesignSize.Height;
          Result = ResultToFrame;
          break;
        // Keeps the aspect ratio: it scales by width first, and if the height then overflows it
        // scales by height instead. For example, a 400x300 design in an 800x400 frame tries 2.0,
        // giving a height of 600 > 400, so it uses 400/300 ≈ 1.33 for both factors.
        case FrameFillMode.FitToFrame:
          Result.ScaleX = ParentSize.Width / DesignSize.Width;
          Result.ScaleY = Result.ScaleX;
          if (DesignSize.Height * Result.ScaleY > ParentSize.Height)
          {
            Result.ScaleY = ParentSize.Height / DesignSize.Height;
            Result.ScaleX = Result.ScaleY; 
          }
          break;
        default:
          break;
      }
      return Result;
    }
  }

  /// <summary>
  /// Plays the files of a SoundList in order on one MediaElement. It keeps a Playing or Paused
  /// state that is reapplied whenever the source changes.
  /// </summary>
  public class SoundListManager
  {
    public enum State { Paused, Playing }

    public SoundListManager(MediaElement AMediaElement, SoundProperties ASoundProperties)
    {
      MediaElement = AMediaElement;
      // AutoPlay is off so that playing or pausing is decided only by CurrentState, never by a new
      // source merely loading.
      MediaElement.AutoPlay = false;
      MediaElement.MediaOpened += MediaElement_MediaOpened;
      MediaElement.MediaEnded += MediaElement_MediaEnded;
      SoundProperties = ASoundProperties;
      // Loads the first track. The handlers above are attached first, so its MediaOpened event is
      // not missed.
      CurrentItemIndex = 0;
    }

    public void Play()
    {
      CurrentState = State.Playing;
    }

    public void Pause()
    {
      CurrentState = State.Paused;
    }

    private void UpdateMediaElementState()
    {
      switch (CurrentState)
      {
        case State.Paused:
          MediaElement.Pause();
          break;
        case State.Playing:
          MediaElement.Play();
          break;
      }
    }


    /// <summary>
    /// The element's state is applied again once media opens, so a Play or Pause requested before a
    /// new source finished loading still takes effect.
    /// </summary>
    private void MediaElement_MediaOpened(object sender, EventArgs args)
    {
      UpdateMediaElementState();
    }

    private void MediaElement_MediaEnded(object sender, EventArgs args)
    {
      // Advances to the next track. After the last one it wraps to 0 only when AutoRepeat is set;
      // otherwise the index stays put and playback stops at the end.
      if (CurrentItemIndex < SoundProperties.SoundList.Count - 1)
        CurrentItemIndex += 1;
      else if (SoundProperties.AutoRepeat)
        CurrentItemIndex=0;
    }

    public State CurrentState 
    {
      get
      {
        return state;
      }
      // Setting the state takes effect at once on the element, and again later whenever a track
      // opens.
      set
      {
        state = value;
        UpdateMediaElementState();
      }
    }

    private int CurrentItemIndex
    {
      get
      {
        return currentItemIndex;
      }
      set
      {
        // Setting the index it already holds restarts the current track from zero instead of
        // reloading the source. This is how a one-item list with AutoRepeat loops. The field
        // starts at -1, so the constructor's assignment of 0 takes the load branch and opens the
        // first file when the list is not empty.
        if (currentItemIndex == value)
          MediaElement.Position = TimeSpan.Zero;
        else if (value >= 0 && value < SoundProperties.SoundList.Count)
        {
          currentItemIndex = value;
          string FilePath = SoundProperties.SoundList[value].FilePath;
          MediaElement.Source = new Uri(Utils.FixPath(FilePath), UriKind.Relative);
        }
        // This runs on every assignment, including the ignored ones, so the element is always
        // pushed back to the requested play or pause state.
        UpdateMediaElementState();
      }
    }

    MediaElement MediaElement;
    SoundProperties SoundProperties;
    State state;
    int currentItemIndex = -1;
  }
}

#endregion
