/*
 * Drives App end to end through the stub host. Each test writes a three-byte picture and a project
 * into a fresh temporary folder, starts the app with that project, then moves the stub timer clock
 * on and checks which slide the slide grid holds. The slide grid is the root grid's first child,
 * since App adds it before anything else. CaptionOf expects each slide to be a SlideHolder whose
 * second child is a border holding the caption text.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using SilverShow.SlideShowUtils;
using Xunit;

// The site of origin is the current folder, which some tests change, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SilverShow.Tests {
  public class AppTests {
    static Grid Start(string Slides, string Rest) {
      // Each call makes a new temporary folder current, so the relative names "one.png" and
      // "show.xml" resolve there; this is why the tests may not run in parallel.
      Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
      File.WriteAllBytes("one.png", new byte[] { 1, 2, 3 });
      File.WriteAllText("show.xml", ProjectText.Of(Slides, Rest));
      var App = new App();
      App.HostStart(new Dictionary<string, string>() { { "Project", "show.xml" } });
      return (Grid)App.RootVisual;
    }

    /// <summary>
    /// Runs the host's ticks until this page shows another slide; timers of other tests' pages
    /// may tick in between.
    /// </summary>
    static void TickUntilTheSlideChanges(Grid SlideGrid) {
      UIElement Shown = SlideGrid.Children[0];
      // Stops when the first child changes, when no timer runs, or after ten ticks. The timer list
      // is static, so timers left by earlier tests' pages may still tick, and the cap keeps a
      // slide that never changes from looping forever.
      for (int i = 0; i < 10 && SlideGrid.Children[0] == Shown && DispatcherTimer.HostRunNextTick(); i++) {
      }
    }

    static string CaptionOf(UIElement Slide) {
      return ((TextBlock)((Border)((SlideHolder)Slide).Children[1]).Child).Text;
    }

    [Fact]
    public void StartShowsTheFirstSlideThenCrossFadesToTheNextAndPlaysMusic() {
      Grid Root = Start(ProjectText.Slide("FilePath=\"one.png\" Caption=\"One\"")
        + ProjectText.Slide("Caption=\"Two\"", "<TransitionProperties EffectType=\"tetCustom\"/>").Replace("<SlideProperties", "<SlideProperties AdvanceType=\"atManual\""),
        "<SyncSoundProperties><PlaylistCollection><Items><Item FilePath=\"a.mp3\"/><Item FilePath=\"b.mp3\"/></Items></PlaylistCollection>"
        + "</SyncSoundProperties>" + ProjectText.InOrder);

      var SlideGrid = (Grid)Root.Children[0];
      var First = Assert.IsType<SlideHolder>(Assert.Single(SlideGrid.Children));
      Assert.Equal(new byte[] { 1, 2, 3 }, ((BitmapImage)First.Image.Source).SourceBytes);
      var Media = Root.Children.OfType<MediaElement>().Single();
      Assert.Equal("a.mp3", Media.Source.OriginalString);
      Assert.Equal(MediaElementState.Playing, Media.CurrentState);

      TickUntilTheSlideChanges(SlideGrid);
      UIElement Second = Assert.Single(SlideGrid.Children);
      Assert.Equal("Two", CaptionOf(Second));
      // The stub Glitz applies an effect's end values at once, so after the custom transition the
      // new slide carries a locally set opacity; the cut in the other test leaves it unset.
      Assert.Equal(1.0, Second.ReadLocalValue(UIElement.OpacityProperty));
      // The stub's child collection clears Parent on removal, so a null parent shows the first
      // slide left the grid.
      Assert.Null(First.Parent);

      TickUntilTheSlideChanges(SlideGrid);
      // The second slide advances manually, so App starts no timer for it and it is still shown
      // after the ticks.
      Assert.Same(Second, Assert.Single(SlideGrid.Children));
    }

    /// <summary>
    /// With AutoRepeat "True" the tick after B wraps round to A. With "False", Next stays null, no
    /// slide loads, and B remains.
    /// </summary>
    [Theory]
    [InlineData("True", "A")]
    [InlineData("False", "B")]
    public void NoneTransitionCutsAndTheFirstSlideFollowsTheLastOnlyWithAutoRepeat(string AutoRepeat, string AfterTheLast) {
      Grid Root = Start(ProjectText.Slide("Caption=\"A\"") + ProjectText.Slide("Caption=\"B\"", "<TransitionProperties EffectType=\"tetNone\"/>"),
        ProjectText.NoMusic + "<ProjectProperties AutoShuffle=\"False\" AutoRepeat=\"" + AutoRepeat + "\"><ThumbPanelProperties/></ProjectProperties>");
      var SlideGrid = (Grid)Root.Children[0];

      TickUntilTheSlideChanges(SlideGrid);
      UIElement Cut = Assert.Single(SlideGrid.Children);
      Assert.Equal("B", CaptionOf(Cut));
      Assert.Same(DependencyProperty.UnsetValue, Cut.ReadLocalValue(UIElement.OpacityProperty));

      TickUntilTheSlideChanges(SlideGrid);
      Assert.Equal(AfterTheLast, CaptionOf(Assert.Single(SlideGrid.Children)));
    }
  }
}
