using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SlideShowProject;
using Xunit;

namespace SilverShow.Tests {
  public class ProjectReaderTests {
    [Fact]
    public void ReadsSlidesMusicSettingsAndComponents() {
      string Text = ProjectText.Of(
        "<Item FilePath=\"pics\\one.jpg\" Caption=\"First\"><SlideProperties AdvanceType=\"atManual\" DurationTicks=\"20000000\">"
        + "<CaptionProperties><TextProperties ForeColor=\"#FFFF0000\"/></CaptionProperties>"
        + "<BackgroundProperties BackgroundType=\"btColor\" SolidBackColor=\"#FF102030\"/>"
        + "<TransitionProperties EffectType=\"tetNone\" DurationTicks=\"5000000\"/></SlideProperties>"
        + "<ComponentList><Items>" + ProjectText.Component("TSlideLabel", "Caption=\"Hello\"><Font Name=\"Arial\" Height=\"-20\"/>")
        + ProjectText.Component("TSlideSomethingNew", ">") + "</Items></ComponentList></Item>"
        + ProjectText.Slide("Caption=\"Second\"", "<BackgroundProperties BackgroundType=\"btGradient\" GradientBeginColor=\"#FF000000\" "
          + "GradientEndColor=\"#FFFFFFFF\" GradientFillStyle=\"gfVert\"/>"),
        "<SyncSoundProperties AutoRepeat=\"True\"><PlaylistCollection><Items><Item FilePath=\"music\\a.mp3\"/><Item FilePath=\"b.mp3\"/>"
        + "</Items></PlaylistCollection></SyncSoundProperties>"
        + "<ProjectProperties AutoRepeat=\"False\" AutoShuffle=\"False\" ToolbarCommands=\"[fcNext,fcPause,fcClose]\"><ThumbPanelProperties/></ProjectProperties>");

      SlideProject Project = ProjectReader.CreateProjectFromString(Text);

      Assert.Equal(new[] { "First", "Second" }, Project.Items.Select(Item => Item.Caption));
      SlideProperties First = Project.Items[0].SlideProperties, Second = Project.Items[1].SlideProperties;
      Assert.Equal("pics\\one.jpg", Project.Items[0].ImageFilePath);
      Assert.Equal(TimeSpan.FromSeconds(2), First.Duration);
      Assert.Equal(AdvanceType.Manual, First.AdvanceType);
      Assert.Equal(TimeSpan.FromSeconds(1), Second.Duration);
      Assert.Equal(Color.FromArgb(255, 255, 0, 0), First.CaptionProperties.TextProperties.ForeColor);
      Assert.Equal(Color.FromArgb(255, 0x10, 0x20, 0x30), ((SolidColorBrush)First.BackgroundProperties.FillBrush).Color);
      var Gradient = (LinearGradientBrush)Second.BackgroundProperties.FillBrush;
      Assert.Equal(new[] { Colors.Black, Color.FromArgb(255, 255, 255, 255) }, Gradient.GradientStops.Select(Stop => Stop.Color));
      Assert.Equal(1.0, Gradient.EndPoint.Y, 6);
      Assert.Equal(TransitionEffectType.None, First.TransitionEffectProperties.Type);
      Assert.Equal(TimeSpan.FromSeconds(0.5), First.TransitionEffectProperties.Duration);
      Assert.Equal(TransitionEffectType.Random, Second.TransitionEffectProperties.Type);

      Assert.Equal(new[] { "music\\a.mp3", "b.mp3" }, Project.SyncSoundProperties.SoundList.Select(Sound => Sound.FilePath));
      Assert.True(Project.SyncSoundProperties.AutoRepeat);
      Assert.False(Project.ProjectProperties.AutoRepeat);
      Assert.Equal(FullScreenCommands.fcNext | FullScreenCommands.fcPause | FullScreenCommands.fcClose, Project.ProjectProperties.ToolbarCommands);

      var Label = (Border)Assert.Single(Project.Items[0].ComponentList);
      Assert.Equal("Hello", ((TextBlock)Label.Child).Text);
      Assert.Equal(20, ((TextBlock)Label.Child).FontSize);
      Assert.Empty(Project.Items[1].ComponentList);
    }
    [Fact]
    public void LabelFontStyleIsReadFromTheFontElement() {
      string Label = ProjectText.Component("TSlideLabel", "Caption=\"Hi\"><Font Name=\"Arial\" Height=\"-20\" Style=\"[fsBold,fsItalic]\"/>");
      SlideProject Project = ProjectReader.CreateProjectFromString(ProjectText.Of(ProjectText.Slide("", "", Label)));

      var Text = (TextBlock)((Border)Project.Items[0].ComponentList[0]).Child;
      Assert.Equal(FontWeights.Bold, Text.FontWeight);
      Assert.Equal(FontStyles.Italic, Text.FontStyle);
    }

    [Fact]
    public void MotionItemWithoutDurationLastsTheDefault() {
      string Motion = "<MotionProperties EffectType=\"metCustom\"><CustomItem/><EffectCollection><Items><Item Duration=\"1500\"/></Items></EffectCollection></MotionProperties>";
      SlideProject Project = ProjectReader.CreateProjectFromString(ProjectText.Of(ProjectText.Slide("", Motion)));

      MotionEffectProperties Properties = Project.Items[0].SlideProperties.MotionEffectProperties;
      Assert.Equal(MotionEffectProperties.DefaultDuration, Properties.CustomItem.Duration);
      Assert.Equal(TimeSpan.FromMilliseconds(1500), Properties.EffectList[0].Duration);
    }
  }
}
