using System;
using System.Drawing;

namespace BravaRex.Designers
{
	internal static class ImageExtensions
	{
		extension(Image image)
		{
			/// <summary>
			/// Whether the image has been disposed. A disposed image has no native image left, so
			/// reading its size throws ArgumentException.
			/// </summary>
			public bool IsDisposed
			{
				get
				{
					try
					{
						_ = image.Width;
						return false;
					}
					catch (ArgumentException)
					{
						return true;
					}
				}
			}
		}
	}
}
