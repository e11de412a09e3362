/*
 * Bit-flag set of full-screen commands; each value is a distinct power of two, so commands combine
 * and test with bitwise operators.
 */
using System;

namespace SlideShowProject
{
    [Flags]
    public enum FullScreenCommands
    {
        fcNone = 0x00,
        fcNext = 0x1,
        fcPrev = 0x2,
        fcFirstSlide = 0x4,
        fcLastSlide = 0x8,
        fcPause = 0x10,
        fcGoto = 0x20,
        /// <summary>
        /// fcCopy takes 0x10000, the bit after fcClose's 0x8000, so flag values don't follow
        /// declaration order.
        /// </summary>
        fcCopy = 0x10000,
        fcSave = 0x40,
        fcPrint = 0x80,
        fcRotate = 0x100,
        fcFitImage = 0x200,
        fcStretchImage = 0x400,
        fcShowInfo = 0x800,
        fcShowCaptions = 0x1000,
        fcMute = 0x2000,
        fcVolume = 0x4000,
        fcClose = 0x8000
    }
}
