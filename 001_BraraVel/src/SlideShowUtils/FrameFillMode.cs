namespace SlideShowUtils
{
	/// <summary>
	/// FitToFrame is 0, so it is the default value of this enum.
	/// </summary>
	public enum FrameFillMode : int
	{
		FitToFrame,
		StretchToFrame
	}
}
