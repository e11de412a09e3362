using System.Windows.Controls;

namespace SilverShow.SlideShowUtils {

  /// <summary>
  /// The grid that holds one slide: the picture's viewbox comes first, so the caption and the
  /// components added after it lie on top of the picture.
  /// </summary>
  public class SlideHolder: Grid {
    public SlideHolder(Viewbox AImageViewbox, Image AImage) {
      Image = AImage;
      Children.Add(AImageViewbox);
    }

    public Image Image { get; private set; }
  }
}
