/*
 * Downloads a slide's image asynchronously, shows download progress on a ProgressBar and raises
 * LoadingCompleted when the request finishes. Callers construct the loader, subscribe to
 * LoadingCompleted, call Start, and then call CreateSlideContent, which builds the slide visuals
 * from the loaded bitmap, the slide's properties and its components. CancelLoading stops a pending
 * request.
 */
using System;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using BraraVel;
using SilverShow.SlideShowUtils;
using SlideShowProject;

namespace SilverShow {
  
  class SlideLoader {
    /// <summary>
    /// The brushes are created once and shared by every border built from them.
    /// </summary>
    private static class ImageBrushes {
      public readonly static Brush ImageBackgroundBrush = new SolidColorBrush(Color.FromArgb(31, 255, 255, 255));
      public readonly static Brush ImageBorderBrush = new SolidColorBrush(Color.FromArgb(255, 54, 57, 61));
    }

    private ProgressBar ProgressBar;
    private WebClient WebClient;
    private string SlideImagePath;

    public event EventHandler<EventArgs> LoadingCompleted;

    public SlideLoader(SlideItem ASlideItem, ProgressBar AProgressBar) {
      ProgressBar = AProgressBar;
      SlideItem = ASlideItem;
      // Backslashes are turned into slashes because the path is used to build relative URIs in
      // Start and in the error fallback.
      SlideImagePath = Utils.FixPath(SlideItem.ImageFilePath);  
      WebClient = new WebClient();
      WebClient.OpenReadCompleted += WebClient_OpenReadCompleted;
      WebClient.DownloadProgressChanged += WebClient_DownloadProgressChanged;
    }

    public SlideItem SlideItem { get; private set; }

    public BitmapImage SlideBitmapImage { get; private set; }

    /// <summary>
    /// An empty path leaves SlideBitmapImage null. A successful download is decoded from the
    /// response stream. On error, UriSource is set to the same relative path so the image can load
    /// itself. LoadingCompleted is raised in every case.
    /// </summary>
    private void WebClient_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e) {
      if (SlideImagePath == "") {
        SlideBitmapImage = null;
      } else {
        SlideBitmapImage = new BitmapImage();
        if (e.Error == null) {
          SlideBitmapImage.SetSource(e.Result);
        } else {
          if (SlideImagePath != "") {
            SlideBitmapImage.UriSource = new Uri(SlideImagePath, UriKind.Relative);
          }
        }
      }
      OnLoadCompleted();
    }

    private void WebClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e) {
      // ProgressPercentage runs from 0 to 100.
      ProgressBar.Value = e.ProgressPercentage;
    }
    
    public void Start() {
      // The result arrives later in WebClient_OpenReadCompleted.
      WebClient.OpenReadAsync(new Uri(SlideImagePath, UriKind.Relative));
    }

    public void CancelLoading() {
      // CancelAsync is called only while a request is in progress.
      if (WebClient.IsBusy) WebClient.CancelAsync();
    }

    private void OnLoadCompleted() {
      EventHandler<EventArgs> o = LoadingCompleted;
      // The delegate is copied to a local first, so a handler removed between the null check and
      // the call cannot cause a null call. The arguments are passed as null.
      if (o != null) o(this, null);
    }

    private Border CreateTranslucentBorder() {
      return new Border() { 
        Background = ImageBrushes.ImageBackgroundBrush,
        BorderThickness = new Thickness(0.5),
        BorderBrush = ImageBrushes.ImageBorderBrush,
        Margin = new Thickness(10),
        Padding = new Thickness(10)
      };
    }

    /// <summary>
    /// Builds Image inside Border inside Viewbox. The border is styled from the slide's adornment
    /// properties. The SlideHolder gets the slide background, the caption if one is created, and
    /// then each component element.
    /// </summary>
    public FrameworkElement CreateSlideContent() {
      Image image = new Image();
      Viewbox imageViewbox = new Viewbox();
      Border pictureBorder = new Border();
      if (SlideBitmapImage != null) {
        image.Source = SlideBitmapImage;
      }
      SlideHelper.SetupSlideAdornments(SlideItem.SlideProperties.PictureAdornmentProperties, pictureBorder);
      imageViewbox.Content = pictureBorder;
      pictureBorder.Child = image;
      
      SlideHolder slideHolder = new SlideHolder(imageViewbox, image);
      slideHolder.Background = SlideItem.SlideProperties.BackgroundProperties.FillBrush;
      FrameworkElement captionContent = CreateCaptionContent();
      if (captionContent != null) {
        slideHolder.Children.Add(captionContent);
      }
      foreach (FrameworkElement o in SlideItem.ComponentList) {
        // An element can have only one parent, so a component still inside a Grid is removed from
        // it before being added here. Components under other panel types are not detached.
        Grid ParentGrid = o.Parent as Grid;
        if (ParentGrid != null) {
          ParentGrid.Children.Remove(o);
        }
        slideHolder.Children.Add(o);          
      }
      return slideHolder;
    }

    private FrameworkElement CreateCaptionContent() {
      return SlideHelper.CreateCaptionContent(SlideItem.Caption, SlideItem.SlideProperties.CaptionProperties, 96);
    }
  }
}
