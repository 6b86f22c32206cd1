/*
 * Image view whose constructor only places its center at the given point.
 */
using System.Drawing;
using MonoTouch.Foundation;
using MonoTouch.UIKit;

namespace torlaTia.iOS
{
	public class BackgroundImageView : UIImageView
	{
		public BackgroundImageView (PointF _center)
		{
			this.Center = _center;
		}
	}
}
