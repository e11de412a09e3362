using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace BraraVel
{
	/// <summary>
	/// Stride is the byte distance from one row to the next. For example, 100 pixels at 32 bits per
	/// pixel need at least 400 bytes per row.
	/// </summary>
	public struct BitmapData
	{
		public int Width;
		public int Height;
		public int BitsPerPixel;
		[MarshalAs(UnmanagedType.SysInt)] public IntPtr Bits;
		public int Stride;
	}

	/// <summary>
	/// The GUID identifies this interface to COM, so it must match the native implementation.
	/// </summary>
	[Guid("5227E9FD-8264-44c8-B0FE-A1FA363CD032")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IImageBuffer
	{
		BitmapData GetBitmapData();
	};


	[Guid("309E81BA-6C6C-418e-B434-F38412D65B08")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IImageLoader
	{
		IImageBuffer LoadImage(string ImagePath);
	}
}
