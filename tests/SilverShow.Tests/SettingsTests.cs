/*
 * Checks two pieces of viewer settings: ScaleValues.Calc, which scales one size to another under a
 * fill mode, and GalleryPropertiesReader, which reads a gallery XML file. ReadGallery writes the
 * text to a new temporary directory because the reader takes a file path.
 */
using System;
using System.IO;
using System.Windows;
using SlideShowUtils;
using Xunit;

namespace SilverShow.Tests {
  public class SettingsTests {
    [Fact]
    public void ScaleFitsByWidthOrHeightOrStretches() {
      ScaleValues ByWidth = ScaleValues.Calc(new Size(800, 600), new Size(400, 600), FrameFillMode.FitToFrame);
      // Each axis ratio is the second size over the first: 400/800 = 0.5 and 600/600 = 1.
      // FitToFrame uses the smaller ratio, 0.5, for both axes.
      Assert.Equal((0.5, 0.5), (ByWidth.ScaleX, ByWidth.ScaleY));

      ScaleValues ByHeight = ScaleValues.Calc(new Size(400, 300), new Size(800, 400), FrameFillMode.FitToFrame);
      Assert.Equal((4.0 / 3, 4.0 / 3), (ByHeight.ScaleX, ByHeight.ScaleY));

      ScaleValues Stretched = ScaleValues.Calc(new Size(400, 300), new Size(800, 400), FrameFillMode.StretchToFrame);
      // StretchToFrame keeps the two ratios apart: 800/400 = 2 and 400/300 = 4/3.
      Assert.Equal((2.0, 4.0 / 3), (Stretched.ScaleX, Stretched.ScaleY));
    }

    static GalleryProperties ReadGallery(string Text) {
      string FilePath = Path.Combine(Directory.CreateTempSubdirectory().FullName, "gallery.xml");
      File.WriteAllText(FilePath, Text);
      return GalleryPropertiesReader.CreateGalleryProperties(FilePath);
    }

    [Fact]
    public void GalleryReadsEveryValue() {
      GalleryProperties Gallery = ReadGallery("<Gallery><AngleRange From=\"-30\" To=\"45.5\"/><Scale Start=\"50\" Pause=\"120\" End=\"200\"/>"
        + "<Durations In=\"1.5\" Pause=\"3\" Out=\"4\"/><Tech BitmapCache=\"True\"/></Gallery>");

      Assert.Equal((-30, 45.5), (Gallery.StartAngleBegin, Gallery.StartAngleEnd));
      // Scale values are percentages, so 50 gives 0.5, and durations are in seconds.
      Assert.Equal((0.5, 1.2, 2.0), (Gallery.StartScale, Gallery.PauseScale, Gallery.EndScale));
      Assert.Equal(TimeSpan.FromSeconds(1.5), Gallery.InDuration);
      Assert.Equal(TimeSpan.FromSeconds(3), Gallery.PauseDuration);
      Assert.Equal(TimeSpan.FromSeconds(4), Gallery.OutDuration);
      Assert.True(Gallery.BitmapCache);
    }

    [Fact]
    public void GalleryFallsBackToDefaults() {
      // Unparsable numbers and an empty string all fall back to the GalleryProperties defaults.
      // With no Tech element, BitmapCache is false.
      GalleryProperties Gallery = ReadGallery("<Gallery><AngleRange From=\"left\"/><Scale Start=\"big\"/><Durations In=\"\"/></Gallery>");
      var Defaults = new GalleryProperties();

      Assert.Equal((Defaults.StartAngleBegin, Defaults.StartAngleEnd), (Gallery.StartAngleBegin, Gallery.StartAngleEnd));
      Assert.Equal((Defaults.StartScale, Defaults.PauseScale, Defaults.EndScale), (Gallery.StartScale, Gallery.PauseScale, Gallery.EndScale));
      Assert.Equal((Defaults.InDuration, Defaults.PauseDuration, Defaults.OutDuration), (Gallery.InDuration, Gallery.PauseDuration, Gallery.OutDuration));
      Assert.False(Gallery.BitmapCache);
    }
  }
}
