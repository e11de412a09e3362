/*
 * Feeds project text built with ProjectText to ProjectReader.CreateProjectFromString and checks
 * the SlideProject it returns. The checks cover slide captions and timings, caption, background,
 * transition and motion settings, the music list, project flags and the on-slide components the
 * reader turns into Silverlight elements. Most tests build only the part under test and rely on
 * the builders' defaults for the rest, such as one-second slides and an 800;600 design window. The
 * expected values also pin down the fallbacks: what a slide gets when an element is missing, an
 * enum name is unknown or the text is not well-formed XML.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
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
        + ProjectText.Slide("Caption=\"Second\"", "<CaptionProperties/><BackgroundProperties BackgroundType=\"btGradient\" GradientBeginColor=\"#FF000000\" "
          + "GradientEndColor=\"#FFFFFFFF\" GradientFillStyle=\"gfVert\"/>"),
        "<SyncSoundProperties AutoRepeat=\"True\"><PlaylistCollection><Items><Item FilePath=\"music\\a.mp3\"/><Item FilePath=\"b.mp3\"/>"
        + "</Items></PlaylistCollection></SyncSoundProperties>"
        + "<ProjectProperties AutoRepeat=\"False\" AutoShuffle=\"False\" ToolbarCommands=\"[fcNext,fcPause,fcClose]\"><ThumbPanelProperties/></ProjectProperties>");

      SlideProject Project = ProjectReader.CreateProjectFromString(Text);

      Assert.Equal(new[] { "First", "Second" }, Project.Items.Select(Item => Item.Caption));
      SlideProperties First = Project.Items[0].SlideProperties, Second = Project.Items[1].SlideProperties;
      Assert.Equal("pics\\one.jpg", Project.Items[0].ImageFilePath);
      // DurationTicks counts 100-nanosecond TimeSpan ticks, so 20000000 is 2 s, the builder's
      // 10000000 on the second slide is 1 s, and the transition's 5000000 is 0.5 s.
      Assert.Equal(TimeSpan.FromSeconds(2), First.Duration);
      Assert.Equal(AdvanceType.Manual, First.AdvanceType);
      Assert.Equal(TimeSpan.FromSeconds(1), Second.Duration);
      Assert.Equal(Color.FromArgb(255, 255, 0, 0), First.CaptionProperties.TextProperties.ForeColor);
      // The second slide's CaptionProperties has no TextProperties child, so its colour comes from
      // the default and not from the first slide.
      Assert.Equal(TextProperties.DefaultForeColor, Second.CaptionProperties.TextProperties.ForeColor);
      Assert.Equal(Color.FromArgb(255, 0x10, 0x20, 0x30), ((SolidColorBrush)First.BackgroundProperties.FillBrush).Color);
      var Gradient = (LinearGradientBrush)Second.BackgroundProperties.FillBrush;
      Assert.Equal(new[] { Colors.Black, Color.FromArgb(255, 255, 255, 255) }, Gradient.GradientStops.Select(Stop => Stop.Color));
      // gfVert is expected to run the gradient top to bottom, ending at Y = 1.
      Assert.Equal(1.0, Gradient.EndPoint.Y, 6);
      Assert.Equal(TransitionEffectType.None, First.TransitionEffectProperties.Type);
      Assert.Equal(TimeSpan.FromSeconds(0.5), First.TransitionEffectProperties.Duration);
      // The second slide has no TransitionProperties at all, and the expected type for that case
      // is Random, not None.
      Assert.Equal(TransitionEffectType.Random, Second.TransitionEffectProperties.Type);

      Assert.Equal(new[] { "music\\a.mp3", "b.mp3" }, Project.SyncSoundProperties.SoundList.Select(Sound => Sound.FilePath));
      Assert.True(Project.SyncSoundProperties.AutoRepeat);
      Assert.False(Project.ProjectProperties.AutoRepeat);
      Assert.Equal(FullScreenCommands.fcNext | FullScreenCommands.fcPause | FullScreenCommands.fcClose, Project.ProjectProperties.ToolbarCommands);

      // Two components are listed, but only the TSlideLabel yields an element, because the unknown
      // TSlideSomethingNew class produces none. The label comes back as a Border wrapping a
      // TextBlock.
      var Label = (Border)Assert.Single(Project.Items[0].ComponentList);
      Assert.Equal("Hello", ((TextBlock)Label.Child).Text);
      // A Font Height of -20 becomes a FontSize of 20.
      Assert.Equal(20, ((TextBlock)Label.Child).FontSize);
      Assert.Empty(Project.Items[1].ComponentList);
    }
    [Fact]
    public void LabelFontStyleIsReadFromTheFontElement() {
      // Style uses the same bracketed set syntax as ToolbarCommands.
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
      // The empty CustomItem has no Duration attribute and gets DefaultDuration, while the effect
      // item's Duration of 1500 is read as milliseconds.
      Assert.Equal(MotionEffectProperties.DefaultDuration, Properties.CustomItem.Duration);
      Assert.Equal(TimeSpan.FromMilliseconds(1500), Properties.EffectList[0].Duration);
    }
    /// <summary>
    /// Joins the slide strings into one project that has the default music and project properties.
    /// </summary>
    static SlideProject Read(params string[] Slides) {
      return ProjectReader.CreateProjectFromString(ProjectText.Of(string.Concat(Slides)));
    }

    static string Background(string Attributes) {
      return ProjectText.Slide("", "<BackgroundProperties " + Attributes + "/>");
    }

    [Fact]
    public void BackgroundKinds() {
      string Picture = "BackgroundType=\"btPicture\" SolidBackColor=\"#FF112233\" PictureViewMode=";
      // Seven slides: five picture backgrounds that differ in view mode or path, one transparent
      // background, and one slide with no BackgroundProperties.
      SlideProject Project = Read(Background(Picture + "\"vmTile\" PictureFilePath=\"p\\b.png\""), Background(Picture + "\"vmFit\" PictureFilePath=\"b.png\""),
        Background(Picture + "\"vmStretch\" PictureFilePath=\"b.png\""), Background(Picture + "\"vmCropToFill\" PictureFilePath=\"b.png\""),
        Background(Picture + "\"vmTile\" PictureFilePath=\"\""), Background("BackgroundType=\"btTransparent\""), ProjectText.Slide(""));

      Brush[] Brushes = Project.Items.Select(Item => Item.SlideProperties.BackgroundProperties.FillBrush).ToArray();
      // Both vmTile and vmFit map to Stretch.None, vmStretch gives Uniform, and vmCropToFill gives
      // UniformToFill.
      Assert.Equal(new[] { Stretch.None, Stretch.None, Stretch.Uniform, Stretch.UniformToFill },
        Brushes.Take(4).Select(Brush => ((ImageBrush)Brush).Stretch));
      Assert.Equal("p/b.png", ((BitmapImage)((ImageBrush)Brushes[0]).ImageSource).UriSource.OriginalString);
      // The fifth slide is a picture background with an empty path, so it falls back to a solid
      // brush of SolidBackColor.
      Assert.Equal(Color.FromArgb(255, 0x11, 0x22, 0x33), ((SolidColorBrush)Brushes[4]).Color);
      // btTransparent leaves no brush at all, while a slide with no background element shares the
      // single default brush instance.
      Assert.Null(Brushes[5]);
      Assert.Same(BackgroundProperties.DefaultFillBrush, Brushes[6]);
    }

    [Fact]
    public void PictureMarginsOnlyWithUseMargins() {
      string Margins = "<Margins Left=\"1\" Top=\"2\" Right=\"3\" Bottom=\"4\"/>";
      SlideProject Project = Read(
        ProjectText.Slide("", "<PictureAdornmentProperties UseMargins=\"True\" PaddingThickness=\"6\">" + Margins + "</PictureAdornmentProperties>"),
        ProjectText.Slide("", "<PictureAdornmentProperties UseMargins=\"False\">" + Margins + "</PictureAdornmentProperties>"));

      PictureAdornmentProperties WithMargins = Project.Items[0].SlideProperties.PictureAdornmentProperties;
      // Margins are taken only when UseMargins is True, and a PaddingThickness of 6 becomes a
      // uniform padding.
      Assert.Equal(new Thickness(1, 2, 3, 4), WithMargins.Margin);
      Assert.Equal(new Thickness(6), WithMargins.Padding);
      // With UseMargins False, the same Margins element is ignored and the margin stays zero.
      Assert.Equal(new Thickness(0), Project.Items[1].SlideProperties.PictureAdornmentProperties.Margin);
    }

    [Fact]
    public void ComponentsArePlacedFromTheirAnchor() {
      string Placed = "Left=\"600\" Top=\"500\" Width=\"80\" Height=\"60\"><ImageFilePath FilePath=\"a.png\"/><PositionRelation ";
      SlideProject Project = Read(ProjectText.Slide("", "",
        ProjectText.Component("TSlideImageBox", Placed + "Horizontal=\"hrCenter\" Vertical=\"vrCenter\"/>")
        + ProjectText.Component("TSlideImageBox", Placed + "Horizontal=\"hrRight\" Vertical=\"vrBottom\"/>")));

      var Centred = (Image)Project.Items[0].ComponentList[0];
      // In the 800x600 design window, the expected margins equal Left and Top measured from the
      // anchor. Centred gives 600 - 400 = 200 and 500 - 300 = 200, and right/bottom gives 600 -
      // 800 = -200 and 500 - 600 = -100. Width and Height are kept as given.
      Assert.Equal(new Thickness(200, 200, 0, 0), Centred.Margin);
      Assert.Equal((HorizontalAlignment.Center, VerticalAlignment.Center), (Centred.HorizontalAlignment, Centred.VerticalAlignment));
      Assert.Equal((80.0, 60.0), (Centred.Width, Centred.Height));
      var Corner = (Image)Project.Items[0].ComponentList[1];
      Assert.Equal(new Thickness(-200, -100, 0, 0), Corner.Margin);
      Assert.Equal((HorizontalAlignment.Right, VerticalAlignment.Bottom), (Corner.HorizontalAlignment, Corner.VerticalAlignment));
    }

    [Fact]
    public void LinksFollowThePageAndVideosFillTheSlide() {
      SlideProject Project = Read(ProjectText.Slide("", "",
        ProjectText.Component("TSlideLinkLabel", "Caption=\"More\" Link=\"more/page.html\" Left=\"5\">")
        + ProjectText.Component("TSlideVideoBox", "Left=\"5\" Top=\"5\" FillSlideArea=\"True\" StretchVideo=\"True\"><VideoFilePath FilePath=\"v\\a.wmv\"/>")));

      var Link = (HyperlinkButton)((Border)Project.Items[0].ComponentList[0]).Child;
      // The relative Link is resolved against the hosting page's address, so NavigateUri is
      // absolute.
      Assert.Equal(new Uri(System.Windows.Browser.HtmlPage.Document.DocumentUri, "more/page.html"), Link.NavigateUri);
      Assert.True(Link.NavigateUri.IsAbsoluteUri);
      var Video = (MediaElement)Project.Items[0].ComponentList[1];
      Assert.Equal("v/a.wmv", Video.Source.OriginalString);
      // FillSlideArea drops the Left and Top offsets and stretches the video over the slide, and
      // StretchVideo is expected to give UniformToFill.
      Assert.Equal(new Thickness(0), Video.Margin);
      Assert.Equal((HorizontalAlignment.Stretch, VerticalAlignment.Stretch), (Video.HorizontalAlignment, Video.VerticalAlignment));
      Assert.Equal(Stretch.UniformToFill, Video.Stretch);
    }

    [Fact]
    public void ToolbarCommandsSkipUnknownNamesAndMalformedTextFails() {
      SlideProject Project = ProjectReader.CreateProjectFromString(ProjectText.Of("", ProjectText.NoMusic
        + "<ProjectProperties ToolbarCommands=\"[fcPrev,fcDance,fcMute,fcCopy]\"><ThumbPanelProperties/></ProjectProperties>"));
      // fcDance is not a known command and is skipped, while the other three names are combined.
      Assert.Equal(FullScreenCommands.fcPrev | FullScreenCommands.fcMute | FullScreenCommands.fcCopy, Project.ProjectProperties.ToolbarCommands);
      Assert.False(Project.ProjectProperties.ToolbarCommands.HasFlag(FullScreenCommands.fcGoto));

      // The unclosed tags make the text malformed, and the XmlException is expected to reach the
      // caller.
      Assert.ThrowsAny<System.Xml.XmlException>(() => ProjectReader.CreateProjectFromString("<Project><SlideShow>"));
    }
  }
}
