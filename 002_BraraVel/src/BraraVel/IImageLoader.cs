/*
 * COM interface, based on IUnknown, that takes an image path and returns an IImageBuffer for
 * reading its pixels.
 */
using System;
using System.Runtime.InteropServices;

namespace BraraVel
{
    [Guid("309E81BA-6C6C-418e-B434-F38412D65B08")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IImageLoader
    {
        IImageBuffer LoadImage(string ImagePath);
    }
}
