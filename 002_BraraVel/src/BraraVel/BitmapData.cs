using System;

namespace BraraVel
{
    /// <summary>
    /// Describes a pixel buffer; Bits points at memory whose row length in bytes is Stride.
    /// </summary>
    public struct BitmapData
    {
        public int Width;
        public int Height;
        public int BitsPerPixel;
        public IntPtr Bits;
        public int Stride;
    }
}
