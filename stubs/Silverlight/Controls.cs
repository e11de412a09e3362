// Stand-in for the Silverlight plug-in's System.Windows.Controls: panels, borders, content
// controls, text, pictures, the progress bar and the media element. Plain properties and lists;
// nothing is drawn and no sound is made.
using System;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace System.Windows.Controls {
  /// <summary>
  /// A panel's children; adding sets the child's Parent and removing clears it.
  /// </summary>
  public class UIElementCollection: Collection<UIElement> {
    private readonly FrameworkElement Owner;

    internal UIElementCollection(FrameworkElement AOwner) {
      Owner = AOwner;
    }

    protected override void InsertItem(int index, UIElement item) {
      Owner.Adopt(item);
      base.InsertItem(index, item);
    }

    protected override void RemoveItem(int index) {
      FrameworkElement.Release(this[index]);
      base.RemoveItem(index);
    }
  }

  public class Panel: FrameworkElement {
    public Panel() {
      Children = new UIElementCollection(this);
    }

    public UIElementCollection Children { get; private set; }

    public Brush Background { get; set; }
  }

  public class Grid: Panel {
  }

  public class Border: FrameworkElement {
    private UIElement child;

    public UIElement Child {
      get { return child; }
      set {
        Adopt(value);
        Release(child);
        child = value;
      }
    }

    public Brush Background { get; set; }
    public Brush BorderBrush { get; set; }
    public Thickness BorderThickness { get; set; }
    public CornerRadius CornerRadius { get; set; }
    public Thickness Padding { get; set; }
  }

  public class Control: FrameworkElement {
    public double FontSize { get; set; } = 11;
    public Brush Foreground { get; set; }
    public bool IsTabStop { get; set; } = true;
  }

  public class ContentControl: Control {
    private object content;

    /// <summary>
    /// An element given as content gets this control as its parent; other content is kept as it
    /// is.
    /// </summary>
    public object Content {
      get { return content; }
      set {
        Adopt(value as UIElement);
        Release(content as UIElement);
        content = value;
      }
    }
  }

  public class HyperlinkButton: ContentControl {
    public Uri NavigateUri { get; set; }
  }

  public class Viewbox: ContentControl {
  }

  public class Image: FrameworkElement {
    public ImageSource Source { get; set; }
  }

  public class TextBlock: FrameworkElement {
    public string Text { get; set; }
    public FontFamily FontFamily { get; set; }
    public double FontSize { get; set; } = 11;
    public FontWeight FontWeight { get; set; } = FontWeights.Normal;
    public FontStyle FontStyle { get; set; } = FontStyles.Normal;
    public Brush Foreground { get; set; }
    public TextAlignment TextAlignment { get; set; } = TextAlignment.Left;
    public TextWrapping TextWrapping { get; set; }
  }

  public class ProgressBar: Control {
    public double Maximum { get; set; } = 1;
    public double Value { get; set; }
  }

  public enum MediaElementState { Closed, Opening, Playing, Paused, Stopped }

  /// <summary>
  /// Keeps the source, position and state; opening a source is immediate and no sound is made.
  /// </summary>
  public class MediaElement: FrameworkElement {
    private Uri source;

    public event EventHandler MediaOpened;

    public event EventHandler MediaEnded;

    public Uri Source {
      get { return source; }
      set {
        source = value;
        Position = TimeSpan.Zero;
        CurrentState = AutoPlay ? MediaElementState.Playing : MediaElementState.Stopped;
        EventHandler Handler = MediaOpened;
        if (Handler != null) Handler(this, EventArgs.Empty);
      }
    }

    public bool AutoPlay { get; set; } = true;

    public TimeSpan Position { get; set; }

    public MediaElementState CurrentState { get; private set; }

    public Stretch Stretch { get; set; } = Stretch.Uniform;

    public void Play() {
      if (source != null) CurrentState = MediaElementState.Playing;
    }

    public void Pause() {
      if (source != null) CurrentState = MediaElementState.Paused;
    }

    /// <summary>
    /// The host's part: the current track has played to its end.
    /// </summary>
    public void HostEndMedia() {
      CurrentState = MediaElementState.Stopped;
      EventHandler Handler = MediaEnded;
      if (Handler != null) Handler(this, EventArgs.Empty);
    }
  }
}
