/*
 * Two ways a slide can advance: automatically or manually.
 */
namespace SlideShowProject
{
    public enum AdvanceType
    {
        Automatic,
        Manual
    }
}
