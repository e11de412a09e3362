using System;

namespace BraraVel
{
	/// <summary>
	/// Values are powers of two so they combine; 3 sets both options.
	/// </summary>
	[Flags]
	public enum TimerFormatOptions
	{
        None = 0,
        RemoveEmptyMinutes = 1,
        UseSecondHundredths = 2
	}


}
