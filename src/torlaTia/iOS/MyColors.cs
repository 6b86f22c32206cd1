/*
 * Shared colors, each given as red, green and blue values from 0 to 255 divided by 255, with full
 * opacity. Blue is null.
 */
using MonoTouch.UIKit;

namespace torlaTia.iOS
{
	public static class MyColors {
		public static UIColor Blue = null;
		public static UIColor BlueDark = new UIColor(2f/255f, 75f/255f, 102f/255f, 1f);
		public static UIColor BlueLight = new UIColor(54f/255f, 77f/255f, 97f/255f, 1f);

		public static UIColor Teal = new UIColor(96f/255f, 203f/255f, 233f/255f, 1f);
		public static UIColor TealDark = new UIColor(55f/255f, 122f/255f, 134f/255f, 1f);
		public static UIColor TealLight = new UIColor(0f/255f, 255f/255f, 255f/255f, 1f);
	}
}
