/*
 * Of nests slides inside a project, Slide and Component each produce one item, and the tests join
 * the returned strings.
 */
namespace SilverShow.Tests {
  /// <summary>
  /// Builds project files in the reader's format around the parts a test is about.
  /// </summary>
  static class ProjectText {
    public const string NoMusic = "<SyncSoundProperties><PlaylistCollection/></SyncSoundProperties>";
    public const string InOrder = "<ProjectProperties AutoShuffle=\"False\"><ThumbPanelProperties/></ProjectProperties>";

    /// <summary>
    /// The default tail has an empty playlist and AutoShuffle off.
    /// </summary>
    public static string Of(string Slides, string Rest = NoMusic + InOrder) {
      return "<Project><SlideShow><Items><Items>" + Slides + "</Items></Items>" + Rest + "</SlideShow></Project>";
    }

    /// <summary>
    /// Every slide lasts 10000000 ticks (1 s) and has an 800;600 design window, which the placement
    /// tests measure from.
    /// </summary>
    public static string Slide(string Attributes, string Properties = "", string Components = "") {
      return "<Item " + Attributes + "><SlideProperties DurationTicks=\"10000000\">" + Properties + "</SlideProperties>"
        + "<ComponentList DesignWindowSize=\"800;600\"><Items>" + Components + "</Items></ComponentList></Item>";
    }

    /// <summary>
    /// Properties must supply the remaining attributes and the closing '&gt;' of the start tag,
    /// plus any children. A lone '&gt;' gives an empty element.
    /// </summary>
    public static string Component(string ClassName, string Properties) {
      return "<Item ComponentClassName=\"" + ClassName + "\"><ComponentProperties " + Properties + "</ComponentProperties></Item>";
    }
  }
}
