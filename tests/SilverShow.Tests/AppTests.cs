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
    [Fact]
    public void StartShowsTheFirstSlideThenCrossFadesToTheNextAndPlaysMusic() {
      string Folder = Directory.CreateTempSubdirectory().FullName;
      File.WriteAllBytes(Path.Combine(Folder, "one.png"), new byte[] { 1, 2, 3 });
      File.WriteAllText(Path.Combine(Folder, "show.xml"), ProjectText.Of(
        ProjectText.Slide("FilePath=\"one.png\" Caption=\"One\"")
        + ProjectText.Slide("Caption=\"Two\"", "<TransitionProperties EffectType=\"tetCustom\"/>").Replace("<SlideProperties", "<SlideProperties AdvanceType=\"atManual\""),
        "<SyncSoundProperties><PlaylistCollection><Items><Item FilePath=\"a.mp3\"/><Item FilePath=\"b.mp3\"/></Items></PlaylistCollection>"
        + "</SyncSoundProperties>" + ProjectText.InOrder));
      Directory.SetCurrentDirectory(Folder);

      var App = new App();
      App.HostStart(new Dictionary<string, string>() { { "Project", "show.xml" } });

      var Root = (Grid)App.RootVisual;
      var SlideGrid = (Grid)Root.Children[0];
      var First = Assert.IsType<SlideHolder>(Assert.Single(SlideGrid.Children));
      Assert.Equal(new byte[] { 1, 2, 3 }, ((BitmapImage)First.Image.Source).SourceBytes);
      var Media = Root.Children.OfType<MediaElement>().Single();
      Assert.Equal("a.mp3", Media.Source.OriginalString);
      Assert.Equal(MediaElementState.Playing, Media.CurrentState);

      Assert.True(DispatcherTimer.HostRunNextTick());
      var Second = Assert.IsType<SlideHolder>(Assert.Single(SlideGrid.Children));
      Assert.Equal("Two", ((TextBlock)((Border)Second.Children[1]).Child).Text);
      Assert.Equal(1.0, Second.ReadLocalValue(UIElement.OpacityProperty));
      Assert.Null(First.Parent);
      Assert.False(DispatcherTimer.HostRunNextTick());
    }
  }
}
