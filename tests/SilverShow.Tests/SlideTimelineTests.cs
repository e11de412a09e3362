/*
 * Checks how a SlideProject lays its slides on a timeline and links them: total length, each
 * slide's start, lookup by time, the neighbour properties and shuffling. ProjectOf builds a
 * project with one slide for each given duration in seconds.
 */
using System;
using System.Linq;
using SlideShowProject;
using Xunit;

namespace SilverShow.Tests {
  public class SlideTimelineTests {
    static SlideProject ProjectOf(params double[] Seconds) {
      var Project = new SlideProject();
      foreach (double Duration in Seconds) {
        Project.CreateSlideItem().SlideProperties.Duration = TimeSpan.FromSeconds(Duration);
      }
      return Project;
    }

    [Fact]
    public void TotalDurationAndTheSlideAtATime() {
      SlideProject Project = ProjectOf(5, 5, 3);

      Assert.Equal(TimeSpan.FromSeconds(13), Project.CalcDuration());
      // A slide starts at the sum of the durations before it, so the third starts at 5 + 5 = 10.
      Assert.Equal(TimeSpan.FromSeconds(10), Project.Items[2].CalcTransitionPosition());
      Assert.Same(Project.Items[0], Project.PositionToSlide(TimeSpan.Zero));
      Assert.Same(Project.Items[1], Project.PositionToSlide(TimeSpan.FromSeconds(5)));
      Assert.Same(Project.Items[2], Project.PositionToSlide(TimeSpan.FromSeconds(12.9)));
      // Each slide covers its start up to but not including its end. So 5 s already falls in the
      // second slide, and 13 s, the total, is past every slide.
      Assert.Null(Project.PositionToSlide(TimeSpan.FromSeconds(13)));
    }

    [Fact]
    public void NeighboursStopAtBothEnds() {
      SlideProject Project = ProjectOf(1, 1, 1);
      SlideItem First = Project.Items[0], Middle = Project.Items[1], Last = Project.Items[2];

      Assert.True(First.IsFirst);
      Assert.False(First.IsLast);
      Assert.Null(First.PrevSlideItem);
      Assert.Same(Middle, First.NextSlideItem);
      Assert.Same(First, Middle.PrevSlideItem);
      Assert.Same(Last, Middle.NextSlideItem);
      Assert.True(Last.IsLast);
      Assert.Null(Last.NextSlideItem);
    }

    [Fact]
    public void ShuffleKeepsEverySlideAndNeighboursFollowTheNewOrder() {
      SlideProject Project = ProjectOf(1, 2, 3, 4, 5, 6, 7, 8);
      SlideItem[] Before = Project.Items.ToArray();

      Project.ShuffleItems();

      Assert.Equal(Before.Length, Project.Items.Count);
      Assert.All(Before, Item => Assert.Contains(Item, Project.Items));
      for (int i = 0; i < Project.Items.Count; i++) {
        Assert.Equal(i, Project.Items[i].Index);
        // After shuffling, Index and NextSlideItem follow the new order, and the last slide has no
        // next.
        Assert.Same(i + 1 < Project.Items.Count ? Project.Items[i + 1] : null, Project.Items[i].NextSlideItem);
      }
    }
  }
}
