/*
 * The window's navigation stack, rooted at the sign-in screen. Hidden hides its navigation bar.
 */
using MonoTouch.Foundation;
using MonoTouch.UIKit;

namespace torlaTia.iOS
{
	[Register ("RootNavigationController")]
	public class RootNavigationController : UINavigationController
	{
		public RootNavigationController (UIViewController _rootViewController) : base (_rootViewController)
		{
		}

		public bool Hidden {
			get { return NavigationBarHidden; }
			set { SetNavigationBarHidden (value, false); }
		}
	}
}
