// Stand-in for the Glitz animation library (System.Windows.Media.Glitz). With no frame clock here,
// playing an effect applies its animations' end values at once and then raises Completed.
using System;
using System.Windows.Controls;

namespace System.Windows.Media.Glitz {
  public enum AnimationEffectDirection { Forward, Reverse }

  public enum TweenInterpolation { Linear }

  public abstract class ProceduralAnimation {
    public TweenInterpolation Interpolation { get; set; }

    /// <summary>
    /// Brings the animation to its end state.
    /// </summary>
    internal abstract void Finish();
  }

  public class ProceduralAnimationSet: ProceduralAnimation {
    private readonly ProceduralAnimation[] Animations;

    public ProceduralAnimationSet(params ProceduralAnimation[] AAnimations) {
      Animations = AAnimations;
    }

    internal override void Finish() {
      foreach (ProceduralAnimation Animation in Animations) Animation.Finish();
    }
  }

  /// <summary>
  /// Animates a dependency property from its current value to To over the duration; with no frame
  /// clock only the end value is applied.
  /// </summary>
  public class DoubleAnimation: ProceduralAnimation {
    private readonly DependencyObject Target;
    private readonly DependencyProperty Property;
    private readonly double To;

    public DoubleAnimation(DependencyObject ATarget, DependencyProperty AProperty, TimeSpan ADuration, double ATo) {
      Target = ATarget;
      Property = AProperty;
      To = ATo;
    }

    internal override void Finish() {
      Target.SetValue(Property, To);
    }
  }

  /// <summary>
  /// An effect acts on the element it is attached to (Target).
  /// </summary>
  public abstract class AnimationEffect {
    public UIElement Target { get; set; }

    public TimeSpan Duration { get; set; }

    public TweenInterpolation Interpolation { get; set; }

    public event EventHandler Completed;

    public TweenInterpolation GetEffectiveInterpolation() {
      return Interpolation;
    }

    protected abstract ProceduralAnimation CreateAnimation(AnimationEffectDirection direction);

    public void PlayEffect(AnimationEffectDirection direction) {
      CreateAnimation(direction).Finish();
      EventHandler Handler = Completed;
      if (Handler != null) Handler(this, EventArgs.Empty);
    }
  }

  /// <summary>
  /// A transition between the two children of the panel it is attached to.
  /// </summary>
  public abstract class Transition: AnimationEffect {
    protected override ProceduralAnimation CreateAnimation(AnimationEffectDirection direction) {
      return CreateTransitionAnimation((Panel)Target, direction);
    }

    protected abstract ProceduralAnimation CreateTransitionAnimation(Panel container, AnimationEffectDirection direction);
  }
}
