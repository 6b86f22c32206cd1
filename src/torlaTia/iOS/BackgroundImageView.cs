/*
 * Image view whose constructor only places its center at the given point. A phone number row's
 * background also carries the row's number in phoneNumber.
 */
using System.Drawing;
using MonoTouch.Foundation;
using MonoTouch.UIKit;

namespace torlaTia.iOS
{
	public class BackgroundImageView : UIImageView
	{
		public string phoneNumber { get; set; }

		public BackgroundImageView (PointF _center)
		{
			this.Center = _center;
		}
	}
}
