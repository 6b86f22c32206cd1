/*
 * The call prompt. Its Title says whether the alert shows the app's name as its title.
 */
using MonoTouch.UIKit;

namespace torlaTia.iOS
{
	public class MyPlivoAlertView : UIAlertView
	{
		public new bool Title {
			get { return base.Title != null; }
			set { base.Title = value ? "torlaTia" : null; }
		}
	}
}
