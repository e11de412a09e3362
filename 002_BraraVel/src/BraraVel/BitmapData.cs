/*
 * Describes a pixel buffer by size, bit depth, row stride and a pointer-sized address of its bits.
 */
using System;
using System.Runtime.InteropServices;

namespace BraraVel
{
    public struct BitmapData
    {
        public int Width;
        public int Height;
        public int BitsPerPixel;
        [MarshalAs(UnmanagedType.SysInt)] public IntPtr Bits;
        public int Stride;
    }
}
