/*
 * Holds the settings objects for a slide show: caption, motion and transition effects, toolbar and
 * thumbnail panel, project-wide options, and gallery animation values read from an XML file. Most
 * settings classes follow one pattern: the constructor calls Init, which writes the default
 * constants into the properties, and ProjectProperties and CommonSlideProperties build their
 * nested objects before that call so Init can reset them. GalleryPropertiesReader builds defaults,
 * then overwrites them from the file. ScaleValues works out how far a design-sized area must scale
 * to fill a parent area. SoundListManager drives a MediaElement through a list of sounds, moving
 * to the next one when each ends.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Windows.Media.Effects;
using System.Runtime.InteropServices;
using System.Windows.Browser;

using BraraVel;
using static BraraVel.TypeConverters;
using SlideShowProject;

#region 

namespace SlideShowProject
{
  #region Slides

  // Effects
  #region Effects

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
      // Running Init here means the nested Text, Shadow and Shape objects always exist, which
      // Assign relies on because it copies into them rather than replacing them.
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
      // Each Init call creates new nested objects, so any reference taken to the old ones no
      // longer tracks this caption.
      TextProperties = new TextProperties();
      ShadowProperties = new ShadowProperties();
      ShapeProperties = new ShapeProperties();
    }

    // Utility methods
    public void Assign(CaptionProperties Source)
    {
      // Value settings and the Thickness struct are copied directly. The nested objects are filled
      // through their own Assign, so this instance keeps its own nested objects instead of sharing
      // Source's references. A null Source throws at this first line.
      HorzAlignment = Source.HorzAlignment;
      VertAlignment = Source.VertAlignment;
      TextAlignment = Source.TextAlignment;
      TextWrapping = Source.TextWrapping;
      Margin = Source.Margin;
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
  /// <summary>
  /// This is a struct, so copying an item or a range copies these four numbers, and changing a copy
  /// never changes the original.
  /// </summary>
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

  /// <summary>
  /// Keeps separate from/to bounds for the starting and the ending position, so each end of a
  /// motion has its own range.
  /// </summary>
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
      // Init runs first so EffectList and RandomRange get their defaults. Only the type and the
      // custom item are then replaced.
      Init();
      EffectType = MotionEffectType.Custom;
      CustomItem = new MotionEffectItem(AStartingPosition, AEndingPosition, ADuration, ADurationType);
    }

    public void Init()
    {
      EffectType = MotionEffectType.None;
      // A default struct: both positions are all zero, the duration is zero and DurationType has
      // its enum's zero value.
      CustomItem = new MotionEffectItem();
      EffectList = new MotionEffectList();
      // The starting and ending bounds get the same default pair: zoom 1.5 to 2.3, horizontal pan
      // -0.15 to 0.15, vertical pan -0.1 to 0.1, and no rotation.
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
      // Written as a literal that equals DefaultType. Changing DefaultType alone will not change
      // what Init sets.
      Type = TransitionEffectType.Random;
      // An empty path is the reset value.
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
      // These literals match the Default constants, but Init does not read those constants.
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
    /// True only when every bit of query is set in item. For example, with item fcNext|fcPrev,
    /// query fcNext gives true and fcNext|fcPause gives false. A zero query is always true.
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
    public const FullScreenCommands DefaultToolbarCommands = FullScreenCommands.fcNext | FullScreenCommands.fcPrev | FullScreenCommands.fcPause;
    public const bool DefaultAutoRepeat = true;
    public const bool DefaultAutoShuffle = true;
    public const bool DefaultShowCaptions = true;

    // Lifecycles
    public ProjectProperties()
    {
      // The nested objects must exist before Init, because Init resets them in place. Reversing
      // these lines would throw a NullReferenceException.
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
      // Nested settings are reset in place rather than replaced, so other code holding these
      // objects sees the reset values.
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
      // Created before Init for the same reason as in ProjectProperties: Init only resets the
      // existing object.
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

  /// <summary>
  /// These are instance readonly fields rather than constants, since a TimeSpan cannot be const.
  /// The reader therefore reaches them through an instance.
  /// </summary>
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
  public static GalleryProperties CreateGalleryProperties(string FilePath)
  {
    // Starting from defaults means any value not taken from the file keeps its default.
    GalleryProperties GalleryProperties = new GalleryProperties();
    // XDocument.Load throws for a missing file or malformed XML, and nothing here catches it.
    XDocument XConfig = XDocument.Load(FilePath);

    GalleryProperties.StartAngleBegin = Parsers.ParseDouble(
      XConfig.Root.Element("AngleRange").GetAttr("From"), GalleryProperties.DefaultStartAngleBegin);

    GalleryProperties.StartAngleEnd = Parsers.ParseDouble(
      XConfig.Root.Element("AngleRange").GetAttr("To"), GalleryProperties.DefaultStartAngleEnd);
                                                          
    // The file gives scales as percents, so the result is divided by 100. The default goes in
    // multiplied by 100 to match that unit. For example, Start="30" gives 0.3, and the default 0.3
    // goes in as 30 and comes back as 0.3.
    GalleryProperties.StartScale = Parsers.ParseDouble(
      XConfig.Root.Element("Scale").GetAttr("Start"), GalleryProperties.DefaultStartScale * 100)/100;

    GalleryProperties.PauseScale = Parsers.ParseDouble(
      XConfig.Root.Element("Scale").GetAttr("Pause"), GalleryProperties.DefaultPauseScale * 100)/100;

    GalleryProperties.EndScale = Parsers.ParseDouble(
      XConfig.Root.Element("Scale").GetAttr("End"), GalleryProperties.DefaultEndScale * 100)/100;

    // The default is passed as TimeSpan.Seconds, the whole-seconds part, which is 5 for the
    // 5-second default. The parsed number is read as seconds.
    GalleryProperties.InDuration = TimeSpan.FromSeconds(Parsers.ParseDouble(
      XConfig.Root.Element("Durations").GetAttr("In"), GalleryProperties.DefaultInDuration.Seconds));

    GalleryProperties.PauseDuration = TimeSpan.FromSeconds(Parsers.ParseDouble(
      XConfig.Root.Element("Durations").GetAttr("Pause"), GalleryProperties.DefaultPauseDuration.Seconds));

    GalleryProperties.OutDuration = TimeSpan.FromSeconds(Parsers.ParseDouble(
      XConfig.Root.Element("Durations").GetAttr("Out"), GalleryProperties.DefaultOutDuration.Seconds));

    // Unlike the other values, this one is looked up by a dotted path from the root, and
    // BoolStringConverter receives the default.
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
    /// Returns the factors that map DesignSize onto ParentSize. Any mode other than the two handled
    /// ones returns 1 on both axes. A zero design width or height gives infinite or NaN factors,
    /// since this is double division.
    /// </summary>
    public static ScaleValues Calc(Size DesignSize, Size ParentSize, FrameFillMode FrameFillMode)
    {
      ScaleValues Result = new ScaleValues { ScaleX = 1.0, ScaleY = 1.0 }, ResultToFrame;
      switch (FrameFillMode)
      {
        // Each axis scales independently, so the design may be distorted to fill the parent
        // exactly.
        case FrameFillMode.StretchToFrame:
          ResultToFrame = new ScaleValues();
          ResultToFrame.ScaleX = ParentSize.Width / DesignSize.Width;
          ResultToFrame.ScaleY = ParentSize.Height / DesignSize.Height;
          Result = ResultToFrame;
          break;
        // Uniform scale: first try the width ratio, and fall back to the height ratio if the
        // scaled height would overflow. For design 800x600 in parent 1000x500, the width ratio
        // 1.25 gives a height of 750, which is more than 500, so both factors become 500/600,
        // about 0.833.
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

  public class SoundListManager
  {
    public enum State { Paused, Playing }

    /// <summary>
    /// AutoPlay is turned off so that only the stored State decides whether sound plays.
    /// </summary>
    public SoundListManager(MediaElement AMediaElement, SoundProperties ASoundProperties)
    {
      MediaElement = AMediaElement;
      MediaElement.AutoPlay = false;
      MediaElement.MediaOpened += MediaElement_MediaOpened;
      MediaElement.MediaEnded += MediaElement_MediaEnded;
      SoundProperties = ASoundProperties;
      // The backing field starts at -1, so this assignment differs from it and loads the first
      // sound when the list is not empty. The state is then applied, and State starts as its
      // enum's first member, Paused.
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
    /// Re-applies the stored state once a new source has opened, so a track loaded while Playing
    /// starts playing.
    /// </summary>
    private void MediaElement_MediaOpened(object sender, EventArgs args)
    {
      UpdateMediaElementState();
    }

    /// <summary>
    /// Moves to the next sound. After the last one, it wraps to the first only if AutoRepeat is on;
    /// otherwise nothing changes. With a single sound and AutoRepeat, the index stays 0, and the
    /// setter rewinds instead of reloading.
    /// </summary>
    private void MediaElement_MediaEnded(object sender, EventArgs args)
    {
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
      // Setting the state applies it to the MediaElement at once. Play and Pause go through here.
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
        // Setting the current index again rewinds the current sound to the start. An index outside
        // the list is ignored and leaves the source as it is.
        if (currentItemIndex == value)
          MediaElement.Position = TimeSpan.Zero;
        else if (value >= 0 && value < SoundProperties.SoundList.Count)
        {
          currentItemIndex = value;
          string FilePath = SoundProperties.SoundList[value].FilePath;
          MediaElement.Source = new Uri(Utils.FixPath(FilePath), UriKind.Relative);
        }
        // This runs on every assignment, including ignored ones, so the element's play or pause
        // state always matches CurrentState.
        UpdateMediaElementState();
      }
    }

    MediaElement MediaElement;
    SoundProperties SoundProperties;
    State state;
    /// <summary>
    /// -1 marks that no sound has been loaded yet, so the constructor's assignment of 0 counts as a
    /// change.
    /// </summary>
    int currentItemIndex = -1;
  }
}

#endregion
