// The example that plays the Silverlight plug-in's part: it makes the project file's folder the
// site of origin, creates SilverShow.App, raises its Startup with the project's name and runs the
// timer ticks, printing the page as a tree after each change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Xml.Linq;

namespace SilverShowHost {
  static class Program {
    /// <summary>
    /// Returns 2 when no project file is given, otherwise 0.
    /// </summary>
    static int Main(string[] Args) {
      if (Args.Length < 1) {
        Console.Error.WriteLine("usage: SilverShowHost <project file> [slides]");
        return 2;
      }
      string ProjectPath = Path.GetFullPath(Args[0]);
      // The stub WebClient and HtmlPage treat the current folder as the site of origin, so
      // relative picture and music paths in the project resolve beside it; this is also why
      // HostStart gets only the file name.
      Directory.SetCurrentDirectory(Path.GetDirectoryName(ProjectPath));
      // By default every slide is shown once.
      int Slides = Args.Length > 1 ? int.Parse(Args[1])
        : XDocument.Load(ProjectPath).Root.Element("SlideShow").Element("Items").Element("Items").Elements().Count();

      var App = new SilverShow.App();
      // Startup runs synchronously, and the stub download completes before OpenReadAsync returns,
      // so the first slide is already on the page when it is printed.
      App.HostStart(new Dictionary<string, string>() { { "Project", Path.GetFileName(ProjectPath) } });
      Console.WriteLine("Slide 1 of " + Slides + ":");
      Print(App.RootVisual, 1);
      // Each pass raises one tick of whichever running timer is due first and counts it as one
      // slide change. When a slide does not advance automatically, SlideTimer stays stopped, and
      // the loop ends early.
      for (int Shown = 1; Shown < Slides; Shown++) {
        if (!DispatcherTimer.HostRunNextTick()) {
          Console.WriteLine("The slide stays: no timer runs.");
          break;
        }
        Console.WriteLine("Slide " + (Shown + 1) + " of " + Slides + ":");
        Print(App.RootVisual, 1);
      }
      return 0;
    }

    /// <summary>
    /// Writes one line per element, indented two spaces per level, then recurses. Panels give all
    /// their children, borders their Child, and content controls their Content when it is an
    /// element.
    /// </summary>
    static void Print(UIElement Element, int Depth) {
      var Line = new List<string>() { new string(' ', 2 * Depth) + Element.GetType().Name };
      // Opacity is printed only when set locally, so the default of 1.0 stays hidden.
      if (Element.ReadLocalValue(UIElement.OpacityProperty) != DependencyProperty.UnsetValue) Line.Add("opacity " + Element.Opacity);
      var Framework = Element as FrameworkElement;
      if (Framework != null && !Framework.Margin.Equals(new Thickness(0))) Line.Add("margin " + Framework.Margin);
      var Panel = Element as Panel;
      var Border = Element as Border;
      var Control = Element as ContentControl;
      if (Panel != null) Line.Add(Describe("background", Panel.Background));
      if (Border != null) Line.Add(Describe("background", Border.Background));
      var Text = Element as TextBlock;
      if (Text != null) Line.Add("\"" + Text.Text + "\" " + Describe("colour", Text.Foreground));
      var Link = Element as HyperlinkButton;
      if (Link != null) Line.Add("\"" + Link.Content + "\" to " + Link.NavigateUri + " " + Describe("colour", Link.Foreground));
      var Image = Element as Image;
      if (Image != null) Line.Add(Describe("picture", Image.Source));
      var Progress = Element as ProgressBar;
      if (Progress != null) Line.Add("value " + Progress.Value + " of " + Progress.Maximum);
      var Media = Element as MediaElement;
      if (Media != null) Line.Add("source " + Media.Source + ", " + Media.CurrentState);
      // Describe gives "" for values it does not know; these are dropped so that no empty parts
      // appear between the commas.
      Console.WriteLine(string.Join(", ", Line.Where(Part => Part != "")));

      // This one-element array may hold null, which the filter below skips.
      IEnumerable<UIElement> Children = Panel != null ? Panel.Children
        : new[] { Border != null ? Border.Child : Control != null ? Control.Content as UIElement : null };
      foreach (UIElement Child in Children.Where(Child => Child != null)) {
        Print(Child, Depth + 1);
      }
    }

    /// <summary>
    /// An ImageBrush recurses into its source and appends its stretch. A solid yellow brush gives
    /// "background #FFFFFF00".
    /// </summary>
    static string Describe(string Name, object Value) {
      var Solid = Value as SolidColorBrush;
      var Gradient = Value as LinearGradientBrush;
      var Picture = Value as ImageBrush;
      var Bitmap = Value as BitmapImage;
      if (Solid != null) return Name + " " + Solid.Color;
      if (Gradient != null) return Name + " gradient " + string.Join(" to ", Gradient.GradientStops.Select(Stop => Stop.Color));
      if (Picture != null) return Describe(Name, Picture.ImageSource) + " (" + Picture.Stretch + ")";
      // SourceBytes is set only by SetSource, so this tells a picture whose bytes arrived from one
      // that only has an address.
      if (Bitmap != null && Bitmap.SourceBytes != null) return Name + " with its bytes (" + Bitmap.SourceBytes.Length + ") arrived";
      if (Bitmap != null) return Name + " at " + Bitmap.UriSource + ", bytes not loaded";
      return "";
    }
  }
}
