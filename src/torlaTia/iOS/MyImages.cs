/*
 * Shared images of the app bundle.
 */
using MonoTouch.UIKit;

namespace torlaTia.iOS
{
	public static class MyImages {
		public static UIImage HeaderBackground = UIImage.FromBundle ("images/header_background.png");
		public static UIImage ContactDefaultIcon = UIImage.FromBundle ("images/contact_default.png");
	}
}
