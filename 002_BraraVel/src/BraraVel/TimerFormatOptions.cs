/*
 * Flags enum whose options combine with bitwise OR; None means zero.
 */
using System;

namespace BraraVel
{
    [Flags]
    public enum TimerFormatOptions
    {
        None = 0,
        RemoveEmptyMinutes = 1,
        UseSecondHundredths = 2
    }
}
