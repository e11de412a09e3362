/*
 * COM interface, based on IUnknown and fixed by GUID, that returns an image's BitmapData by value.
 */
using System;
using System.Runtime.InteropServices;

namespace BraraVel
{
    [Guid("5227E9FD-8264-44c8-B0FE-A1FA363CD032")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IImageBuffer
    {
        BitmapData GetBitmapData();
    }
}
