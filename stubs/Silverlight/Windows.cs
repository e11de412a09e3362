// Stand-in for the Silverlight plug-in's System.Windows framework: dependency properties, the
// element base classes, layout values and the application class. Plain values; nothing is drawn.
using System;
using System.Collections.Generic;

namespace System.Windows {
  public class DependencyProperty {
    public static readonly object UnsetValue = new object();

    internal DependencyProperty(object ADefaultValue) {
      DefaultValue = ADefaultValue;
    }

    internal object DefaultValue { get; private set; }
  }

  public class DependencyObject {
    private Dictionary<DependencyProperty, object> Values = new Dictionary<DependencyProperty, object>();

    public object GetValue(DependencyProperty Property) {
      object Value = ReadLocalValue(Property);
      return Value == DependencyProperty.UnsetValue ? Property.DefaultValue : Value;
    }

    public object ReadLocalValue(DependencyProperty Property) {
      object Value;
      return Values.TryGetValue(Property, out Value) ? Value : DependencyProperty.UnsetValue;
    }

    public void SetValue(DependencyProperty Property, object Value) {
      Values[Property] = Value;
    }
  }

  public class UIElement: DependencyObject {
    public static readonly DependencyProperty OpacityProperty = new DependencyProperty(1.0);

    public double Opacity {
      get { return (double)GetValue(OpacityProperty); }
      set { SetValue(OpacityProperty, value); }
    }

    public Media.Effects.Effect Effect { get; set; }

    /// <summary>
    /// Set by the panel, border or content control that holds the element; one parent at a time.
    /// </summary>
    public DependencyObject Parent { get; internal set; }
  }

  public class FrameworkElement: UIElement {
    public double Width { get; set; } = double.NaN;
    public double Height { get; set; } = double.NaN;
    public Thickness Margin { get; set; }
    public HorizontalAlignment HorizontalAlignment { get; set; } = HorizontalAlignment.Stretch;
    public VerticalAlignment VerticalAlignment { get; set; } = VerticalAlignment.Stretch;

    /// <summary>
    /// Makes this element the parent of a child; a child that already has a parent throws, as in
    /// the plug-in.
    /// </summary>
    internal void Adopt(UIElement Child) {
      if (Child == null) return;
      if (Child.Parent != null) throw new InvalidOperationException("Element is already the child of another element.");
      Child.Parent = this;
    }

    internal static void Release(UIElement Child) {
      if (Child != null) Child.Parent = null;
    }
  }

  public struct Size {
    public Size(double AWidth, double AHeight) {
      Width = AWidth;
      Height = AHeight;
    }

    public double Width { get; set; }
    public double Height { get; set; }
  }

  public struct Point {
    public Point(double AX, double AY) {
      X = AX;
      Y = AY;
    }

    public double X { get; set; }
    public double Y { get; set; }
  }

  public struct Thickness {
    public Thickness(double Uniform): this(Uniform, Uniform, Uniform, Uniform) {
    }

    public Thickness(double ALeft, double ATop, double ARight, double ABottom) {
      Left = ALeft;
      Top = ATop;
      Right = ARight;
      Bottom = ABottom;
    }

    public double Left { get; set; }
    public double Top { get; set; }
    public double Right { get; set; }
    public double Bottom { get; set; }

    public override string ToString() {
      return string.Format(Globalization.CultureInfo.InvariantCulture, "{0},{1},{2},{3}", Left, Top, Right, Bottom);
    }
  }

  public struct CornerRadius {
    public CornerRadius(double Uniform) {
      TopLeft = TopRight = BottomRight = BottomLeft = Uniform;
    }

    public double TopLeft { get; set; }
    public double TopRight { get; set; }
    public double BottomRight { get; set; }
    public double BottomLeft { get; set; }
  }

  public enum HorizontalAlignment { Left, Center, Right, Stretch }

  public enum VerticalAlignment { Top, Center, Bottom, Stretch }

  public enum TextAlignment { Center, Left, Right }

  public enum TextWrapping { NoWrap, Wrap }

  public struct FontWeight {
    internal string Name;

    public override string ToString() {
      return Name;
    }
  }

  public static class FontWeights {
    public static FontWeight Normal { get { return new FontWeight() { Name = "Normal" }; } }
    public static FontWeight Bold { get { return new FontWeight() { Name = "Bold" }; } }
  }

  public struct FontStyle {
    internal string Name;

    public override string ToString() {
      return Name;
    }
  }

  public static class FontStyles {
    public static FontStyle Normal { get { return new FontStyle() { Name = "Normal" }; } }
    public static FontStyle Italic { get { return new FontStyle() { Name = "Italic" }; } }
  }

  public class StartupEventArgs: EventArgs {
    public IDictionary<string, string> InitParams { get; internal set; }
  }

  public delegate void StartupEventHandler(object sender, StartupEventArgs e);

  public class Application {
    public event StartupEventHandler Startup;

    public UIElement RootVisual { get; set; }

    /// <summary>
    /// The host's part: the plug-in raises Startup once, with the init parameters of its page.
    /// </summary>
    public void HostStart(IDictionary<string, string> InitParams) {
      StartupEventHandler Handler = Startup;
      if (Handler != null) Handler(this, new StartupEventArgs() { InitParams = InitParams });
    }
  }
}

namespace System.Windows.Browser {
  /// <summary>
  /// The page that hosts the plug-in; its address is the site of origin's folder, here the current
  /// folder.
  /// </summary>
  public static class HtmlPage {
    public static HtmlDocument Document { get { return new HtmlDocument(); } }
  }

  public class HtmlDocument {
    public Uri DocumentUri {
      get { return new Uri(IO.Path.TrimEndingDirectorySeparator(IO.Directory.GetCurrentDirectory()) + "/"); }
    }
  }
}

namespace System.Windows.Threading {
  /// <summary>
  /// Ticks come from the host's clock (HostRunNextTick), not from the wall clock.
  /// </summary>
  public class DispatcherTimer {
    private static readonly List<DispatcherTimer> Running = new List<DispatcherTimer>();
    private static TimeSpan Clock = TimeSpan.Zero;
    private TimeSpan DueTime;

    public TimeSpan Interval { get; set; }

    public event EventHandler Tick;

    public void Start() {
      DueTime = Clock + Interval;
      if (!Running.Contains(this)) Running.Add(this);
    }

    public void Stop() {
      Running.Remove(this);
    }

    /// <summary>
    /// The host's part: moves the plug-in's clock on to the earliest due tick and raises it. False
    /// when no timer runs.
    /// </summary>
    public static bool HostRunNextTick() {
      if (Running.Count == 0) return false;
      DispatcherTimer Next = Running[0];
      foreach (DispatcherTimer Timer in Running) {
        if (Timer.DueTime < Next.DueTime) Next = Timer;
      }
      Clock = Next.DueTime;
      Next.DueTime = Clock + Next.Interval;
      EventHandler Handler = Next.Tick;
      if (Handler != null) Handler(Next, EventArgs.Empty);
      return true;
    }
  }
}
