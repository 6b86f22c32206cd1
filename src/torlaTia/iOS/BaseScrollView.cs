/*
 * Scroll view that can work out the content size that holds its shown subviews.
 */
using System;
using System.Drawing;
using MonoTouch.UIKit;

namespace torlaTia.iOS
{
	public class BaseScrollView : UIScrollView
	{
		public BaseScrollView (RectangleF _frame) : base (_frame)
		{
		}

		/// <summary>
		/// The scroll view's width, and the height down to the lowest shown subview.
		/// </summary>
		public SizeF CalculateContentSize ()
		{
			var height = 0f;
			foreach (var subview in Subviews)
				if (!subview.Hidden)
					height = Math.Max (height, subview.Frame.Bottom);
			return new SizeF (Frame.Width, height);
		}
	}
}
