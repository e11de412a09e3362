/*
 * Option enums for slide transitions, motion effects and their duration, and how a picture fills
 * its view.
 */
using System.Windows;
using SlideShowUtils;

namespace SlideShowProject
{
	public enum TransitionEffectType 
	{ 
		None, 
		Custom, 
		Random
	}

	public enum MotionEffectType 
	{ 
		None, 
		Custom, 
		List, 
		RandomRange
	};
	public enum MotionEffectDurationType 
	{ 
		Default, 
		Custom 
	};

	public enum PictureViewMode
	{
		Fit,
		Stretch,
		CropToFill,
		Tile
	}
}
