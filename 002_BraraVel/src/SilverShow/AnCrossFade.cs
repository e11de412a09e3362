/*
 * Cross-fades two children of a panel. The child at index 1 is animated toward full opacity while
 * the child at index 0 fades out, both with the same duration and easing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Glitz;

namespace SilverShow {
  
  public class AnCrossFade: Transition {
    protected override ProceduralAnimation CreateTransitionAnimation(Panel container, AnimationEffectDirection direction) {
      TweenInterpolation Ti =  base.GetEffectiveInterpolation();
      // The container must hold at least two children, the outgoing one first and the incoming one
      // second.
      UIElement uiRemovingChild = container.Children[0];
      UIElement uiAddingChild = container.Children[1];
        
      // The incoming child starts hidden; the animation below then fades it in from the start.
      uiAddingChild.Opacity = 0.0;

      // In the reverse direction the targets swap, so the incoming child goes to 0 and the
      // outgoing child goes to 1.
      return new ProceduralAnimationSet(
        new DoubleAnimation(uiAddingChild, UIElement.OpacityProperty, this.Duration, direction == AnimationEffectDirection.Forward ? 1.0 : 0.0) { Interpolation = (Ti) },
        new DoubleAnimation(uiRemovingChild, UIElement.OpacityProperty, this.Duration, direction == AnimationEffectDirection.Forward ? 0.0 : 1.0) { Interpolation = (Ti) });
    }
  }
}
