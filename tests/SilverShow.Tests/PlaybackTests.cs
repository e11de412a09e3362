/*
 * Checks two playback pieces against UI objects built in memory: a cross-fade over a panel's two
 * children, and a sound list driving one MediaElement from track to track. The music tests share
 * Play, which builds the list, hands it and a new element to a SoundListManager and starts it.
 * Each later HostEndMedia call stands for a track finishing, and the assertions read which source
 * and state the manager left on the element.
 */
using System.Windows.Controls;
using System.Windows.Media.Glitz;
using SlideShowProject;
using SlideShowUtils;
using Xunit;

namespace SilverShow.Tests {
  public class PlaybackTests {
    [Theory]
    [InlineData(AnimationEffectDirection.Forward, 0.0, 1.0)]
    [InlineData(AnimationEffectDirection.Reverse, 1.0, 0.0)]
    public void CrossFadeEndOpacities(AnimationEffectDirection Direction, double FirstOpacity, double SecondOpacity) {
      var Panel = new Grid();
      Panel.Children.Add(new Grid());
      Panel.Children.Add(new Grid());

      // The opacities are asserted right after PlayEffect returns, so the end values must be in
      // place at once: Forward leaves child 0 at 0 and child 1 at 1, and Reverse does the
      // opposite.
      new AnCrossFade() { Target = Panel }.PlayEffect(Direction);

      Assert.Equal(FirstOpacity, Panel.Children[0].Opacity);
      Assert.Equal(SecondOpacity, Panel.Children[1].Opacity);
    }

    static MediaElement Play(bool AutoRepeat, params string[] Files) {
      var Sounds = new SoundProperties() { AutoRepeat = AutoRepeat };
      foreach (string File in Files) {
        Sounds.SoundList.Add(new SoundItem(Sounds.SoundList) { FilePath = File });
      }
      var Media = new MediaElement();
      var Manager = new SoundListManager(Media, Sounds);
      // The element must still be Paused at this point, so creating the manager alone does not
      // start any sound.
      Assert.Equal(MediaElementState.Paused, Media.CurrentState);
      Manager.Play();
      return Media;
    }

    [Fact]
    public void MusicListPlaysInTurnAndRepeats() {
      MediaElement Media = Play(true, "music\\a.mp3", "b.mp3");
      Assert.Equal("music/a.mp3", Media.Source.OriginalString);
      Assert.Equal(MediaElementState.Playing, Media.CurrentState);

      Media.HostEndMedia();
      Assert.Equal("b.mp3", Media.Source.OriginalString);
      Assert.Equal(MediaElementState.Playing, Media.CurrentState);

      Media.HostEndMedia();
      Assert.Equal("music/a.mp3", Media.Source.OriginalString);
      Assert.Equal(MediaElementState.Playing, Media.CurrentState);
    }

    [Fact]
    public void MusicStopsAfterTheLastWithoutRepeatAndOneTrackRestarts() {
      MediaElement Once = Play(false, "a.mp3", "b.mp3");
      Once.HostEndMedia();
      Once.HostEndMedia();
      Assert.Equal("b.mp3", Once.Source.OriginalString);
      Assert.Equal(MediaElementState.Stopped, Once.CurrentState);

      MediaElement Loop = Play(true, "a.mp3");
      Loop.Position = System.TimeSpan.FromSeconds(30);
      Loop.HostEndMedia();
      Assert.Equal(System.TimeSpan.Zero, Loop.Position);
      Assert.Equal(MediaElementState.Playing, Loop.CurrentState);
    }
  }
}
