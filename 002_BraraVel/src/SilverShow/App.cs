using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Glitz;
using System.Windows.Threading;
using SlideShowProject;
using SlideShowUtils;

namespace SilverShow {

  /// <summary>
  /// The application class the plug-in creates. On Startup it reads the project named by the init
  /// parameter "Project", builds the page, plays the music and shows the slides in turn.
  /// </summary>
  public class App: Application {
    private SlideProject Project;
    private Grid SlideGrid;
    private ProgressBar ProgressBar;
    private SoundListManager SoundListManager;
    private DispatcherTimer SlideTimer;
    private SlideItem CurrentSlideItem;

    public App() {
      Startup += App_Startup;
    }

    private void App_Startup(object sender, StartupEventArgs e) {
      Project = ProjectReader.CreateProjectFromFile(e.InitParams["Project"]);
      if (Project.ProjectProperties.AutoShuffle) {
        Project.ShuffleItems();
      }

      // The slides lie under the global components, the progress bar and the music player.
      var RootGrid = new Grid() { Background = Project.ProjectProperties.CommonSlideProperties.BackgroundProperties.FillBrush };
      SlideGrid = new Grid();
      RootGrid.Children.Add(SlideGrid);
      foreach (FrameworkElement Component in Project.GlobalComponentList) {
        RootGrid.Children.Add(Component);
      }
      ProgressBar = new ProgressBar() { Maximum = 100, Height = 4, VerticalAlignment = VerticalAlignment.Bottom };
      RootGrid.Children.Add(ProgressBar);
      var MediaElement = new MediaElement();
      RootGrid.Children.Add(MediaElement);
      RootVisual = RootGrid;

      SoundListManager = new SoundListManager(MediaElement, Project.SyncSoundProperties);
      SoundListManager.Play();

      SlideTimer = new DispatcherTimer();
      SlideTimer.Tick += SlideTimer_Tick;
      if (Project.Items.Count > 0) {
        ShowSlide(Project.Items[0]);
      }
    }

    private void ShowSlide(SlideItem ASlideItem) {
      CurrentSlideItem = ASlideItem;
      var SlideLoader = new SlideLoader(ASlideItem, ProgressBar);
      SlideLoader.LoadingCompleted += SlideLoader_LoadingCompleted;
      SlideLoader.Start();
    }

    /// <summary>
    /// The new slide goes in over the old one and fades in while the old one fades out (a None
    /// transition cuts); the old one is then removed.
    /// </summary>
    private void SlideLoader_LoadingCompleted(object sender, EventArgs e) {
      var SlideLoader = (SlideLoader)sender;
      SlideProperties SlideProperties = SlideLoader.SlideItem.SlideProperties;
      SlideGrid.Children.Add(SlideLoader.CreateSlideContent());
      if (SlideGrid.Children.Count > 1) {
        UIElement OldContent = SlideGrid.Children[0];
        if (SlideProperties.TransitionEffectProperties.Type == TransitionEffectType.None) {
          SlideGrid.Children.Remove(OldContent);
        } else {
          var CrossFade = new AnCrossFade() { Target = SlideGrid, Duration = SlideProperties.TransitionEffectProperties.Duration };
          CrossFade.Completed += (s, a) => SlideGrid.Children.Remove(OldContent);
          CrossFade.PlayEffect(AnimationEffectDirection.Forward);
        }
      }
      if (SlideProperties.AdvanceType == AdvanceType.Automatic) {
        SlideTimer.Interval = SlideProperties.Duration;
        SlideTimer.Start();
      }
    }

    /// <summary>
    /// After the last slide the first follows only when the project repeats.
    /// </summary>
    private void SlideTimer_Tick(object sender, EventArgs e) {
      SlideTimer.Stop();
      SlideItem Next = CurrentSlideItem.NextSlideItem;
      if (Next == null && Project.ProjectProperties.AutoRepeat) {
        Next = Project.Items[0];
      }
      if (Next != null) {
        ShowSlide(Next);
      }
    }
  }
}
