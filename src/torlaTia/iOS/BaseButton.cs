/*
 * Plain titled button used for the forms' actions.
 */
using System.Drawing;
using MonoTouch.UIKit;

namespace torlaTia.iOS
{
	public class BaseButton : UIButton
	{
		public BaseButton (RectangleF _frame, string _title) : base (_frame)
		{
			SetTitle (_title, UIControlState.Normal);
		}
	}
}
