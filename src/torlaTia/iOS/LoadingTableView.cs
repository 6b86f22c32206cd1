/*
 * Placeholder over the contacts table until the first load.
 */
using System.Drawing;
using MonoTouch.UIKit;

namespace torlaTia.iOS
{
	public class LoadingTableView : UIView
	{
		public LoadingTableView (RectangleF _frame) : base (_frame)
		{
			AddSubview (new UILabel (Bounds) { Text = "Loading...", TextAlignment = UITextAlignment.Center });
		}
	}
}
