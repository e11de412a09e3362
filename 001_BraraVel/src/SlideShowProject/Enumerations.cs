using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using System.Windows.Browser;

namespace SlideShowProject
{
	/// <summary>
	/// Member values follow declaration order, so inserting a member renumbers the ones after it.
	/// </summary>
	public enum TransitionEffectType : int
	{
		None,
		Custom,
		Random
	}
	public enum AdvanceType : int
	{
		Automatic,
		Manual
	}
	public enum MotionEffectDurationType : int
	{
		Default,
		Custom
	}
	public enum MotionEffectType : int
	{
		None,
		Custom,
		List,
		RandomRange
	}
	public enum PictureViewMode : int
	{
		Fit,
		Stretch,
		CropToFill,
		Tile
	}

	/// <summary>
	/// Each command is a bit, so a set of commands is their OR; fcNext | fcPrev gives 3.
	/// </summary>
	[Flags]
	public enum FullScreenCommands
	{
		fcNone = 0,
		fcNext = 1,
		fcPrev = 2,
		fcFirstSlide = 4,
		fcLastSlide = 8,
		fcPause = 16,
		fcGoto = 32,
		fcCopy = 32,
		fcSave = 64,
		fcPrint = 128,
		fcRotate = 256,
		fcFitImage = 512,
		fcStretchImage = 1024,
		fcShowInfo = 2048,
		fcShowCaptions = 4096,
		fcMute = 8192,
		fcVolume = 16384,
		fcClose = 32768
	};


}
