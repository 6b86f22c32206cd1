/*
 * Header title view with a fixed 200 by 44 point frame at the origin; the constructor sets that
 * frame and nothing else.
 */
using System;
using MonoTouch.Foundation;
using MonoTouch.UIKit;

namespace torlaTia.iOS
{
	public class HeaderTitleView : UIView {
		private UILabel label { get; set; }

		private UIImageView imageView { get; set; }

		public HeaderTitleView (String _image, String _title)
		{
			this.Frame = new System.Drawing.RectangleF(0, 0, 200, 44);
		}
	}
}
