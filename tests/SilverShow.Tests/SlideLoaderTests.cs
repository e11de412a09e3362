/*
 * Drives SlideLoader over a slide built in code and inspects the SlideHolder it produces. The
 * loader is started first and CreateSlideContent is called after, so the tests expect loading to
 * be finished when Start returns. The holder's children come in order: the framed picture in a
 * Viewbox, then the caption border when there is a caption, then the slide's components.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using SilverShow.SlideShowUtils;
using SlideShowProject;
using Xunit;

namespace SilverShow.Tests {
  public class SlideLoaderTests {
    static SlideItem NewSlide(string ImageFilePath, string Caption) {
      SlideItem Slide = new SlideProject().CreateSlideItem();
      Slide.ImageFilePath = ImageFilePath;
      Slide.Caption = Caption;
      // Switches the process's current directory to a fresh temporary one, so that relative
      // picture paths such as pics\a.png resolve inside it. This affects every later relative file
      // access in the process.
      Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
      return Slide;
    }

    static SlideHolder Load(SlideItem Slide) {
      var Loader = new SlideLoader(Slide, new ProgressBar());
      Loader.Start();
      return (SlideHolder)Loader.CreateSlideContent();
    }

    [Fact]
    public void LoadsThePictureAndBuildsTheSlide() {
      SlideItem Slide = NewSlide("pics\\a.png", "Hello");
      Directory.CreateDirectory("pics");
      // 5000 zero bytes are enough here, because the test checks only that the whole file is read,
      // not that it decodes.
      File.WriteAllBytes("pics/a.png", new byte[5000]);
      var Background = new SolidColorBrush(Colors.Blue);
      Slide.SlideProperties.BackgroundProperties.FillBrush = Background;
      CaptionProperties Caption = Slide.SlideProperties.CaptionProperties;
      Caption.HorzAlignment = HorizontalAlignment.Left;
      Caption.Margin = new Thickness(7);
      Caption.TextProperties.ForeColor = Colors.Black;
      Caption.ShadowProperties.DropShadow = true;
      var Component = new TextBlock();
      var EarlierSlide = new Grid();
      EarlierSlide.Children.Add(Component);
      Slide.ComponentList.Add(Component);
      var Bar = new ProgressBar();
      var Loader = new SlideLoader(Slide, Bar);
      bool Completed = false;
      Loader.LoadingCompleted += (sender, e) => Completed = true;

      Loader.Start();
      var Holder = (SlideHolder)Loader.CreateSlideContent();

      Assert.True(Completed);
      // LoadingCompleted has fired and the progress bar reads 100 by the time Start returns.
      Assert.Equal(100, Bar.Value);
      Assert.Same(Background, Holder.Background);
      var Frame = (Border)((Viewbox)Holder.Children[0]).Content;
      Assert.Same(Holder.Image, Frame.Child);
      Assert.Equal(new Thickness(PictureAdornmentProperties.DefaultMarginSize), Frame.Margin);
      Assert.Same(PictureAdornmentProperties.DefaultPaddingBrush, Frame.Background);
      Assert.Equal(5000, ((BitmapImage)Holder.Image.Source).SourceBytes.Length);
      var CaptionBorder = (Border)Holder.Children[1];
      var Text = (TextBlock)CaptionBorder.Child;
      Assert.Equal("Hello", Text.Text);
      Assert.Equal(Colors.Black, ((SolidColorBrush)Text.Foreground).Color);
      Assert.IsType<DropShadowEffect>(Text.Effect);
      Assert.Equal(HorizontalAlignment.Left, CaptionBorder.HorizontalAlignment);
      Assert.Equal(new Thickness(7), CaptionBorder.Margin);
      Assert.Same(ShapeProperties.DefaultFillBrush, CaptionBorder.Background);
      Assert.Same(Component, Holder.Children[2]);
      // Adding the component to the holder takes it out of the grid that held it before.
      Assert.Empty(EarlierSlide.Children);
    }

    [Fact]
    public void MissingOrEmptyPictureAndCaption() {
      SlideHolder MissingFile = Load(NewSlide("gone\\a.png", ""));
      Assert.Equal(new Uri("gone/a.png", UriKind.Relative), ((BitmapImage)MissingFile.Image.Source).UriSource);
      // A missing file still gets a relative, slash-separated UriSource. With an empty caption,
      // the holder has only the picture child.
      Assert.Single(MissingFile.Children);

      SlideHolder NoPicture = Load(NewSlide("", "Caption"));
      Assert.Null(NoPicture.Image.Source);
    }

    [Fact]
    public void CaptionShapeAndShadowSwitchedOff() {
      SlideItem Slide = NewSlide("", "Plain");
      Slide.SlideProperties.CaptionProperties.ShapeProperties.DrawShape = false;

      var CaptionBorder = (Border)Load(Slide).Children[1];

      // Turning DrawShape off removes the caption's fill and border. DropShadow is left as a new
      // slide has it, and no effect is expected.
      Assert.Null(CaptionBorder.Background);
      Assert.Null(CaptionBorder.BorderBrush);
      Assert.Null(CaptionBorder.Child.Effect);
    }
  }
}
