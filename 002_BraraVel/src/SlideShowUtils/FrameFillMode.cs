/*
 * Two frame fill modes with fixed values: 0 fits, 1 stretches.
 */
namespace SlideShowUtils
{
    public enum FrameFillMode
    {
        FitToFrame = 0,
        StretchToFrame = 1
    }
}
