/*
 * Shared Helvetica Neue fonts in light, regular and bold weights at fixed point sizes, created
 * once when the class is first used. Light8 is null. UIFont.FromName returns null for a font name
 * the device does not have, so a field can also be null if a face is missing.
 */
using MonoTouch.UIKit;

namespace torlaTia.iOS
{
	public static class MyFonts {
		public static UIFont Light8 = null;

		/// <summary>
		/// Names give the weight and then the point size: Bold16 is the bold face at 16 points.
		/// </summary>
		public static UIFont Regular8 = UIFont.FromName("HelveticaNeue", 8);
		public static UIFont Bold8 = UIFont.FromName("HelveticaNeue-Bold", 8);
		public static UIFont Light10 = UIFont.FromName("HelveticaNeue-Light", 10);
		public static UIFont Regular10 = UIFont.FromName("HelveticaNeue", 10);
		public static UIFont Bold10 = UIFont.FromName("HelveticaNeue-Bold", 10);
		public static UIFont Light12 = UIFont.FromName("HelveticaNeue-Light", 12);
		public static UIFont Regular12 = UIFont.FromName("HelveticaNeue", 12);
		public static UIFont Bold12 = UIFont.FromName("HelveticaNeue-Bold", 12);
		public static UIFont Light16 = UIFont.FromName("HelveticaNeue-Light", 16);
		public static UIFont Regular16 = UIFont.FromName("HelveticaNeue", 16);
		public static UIFont Bold16 = UIFont.FromName("HelveticaNeue-Bold", 16);
		public static UIFont Light20 = UIFont.FromName("HelveticaNeue-Light", 20);
		public static UIFont Regular20 = UIFont.FromName("HelveticaNeue", 20);
		public static UIFont Bold20 = UIFont.FromName("HelveticaNeue-Bold", 20);
		public static UIFont Light26 = UIFont.FromName("HelveticaNeue-Light", 26);
		public static UIFont Regular26 = UIFont.FromName("HelveticaNeue", 26);
		public static UIFont Bold26 = UIFont.FromName("HelveticaNeue-Bold", 26);
		public static UIFont Light40 = UIFont.FromName("HelveticaNeue-Light", 40);
		public static UIFont Regular40 = UIFont.FromName("HelveticaNeue", 40);
		public static UIFont Bold40 = UIFont.FromName("HelveticaNeue-Bold", 40);
		public static UIFont Light60 = UIFont.FromName("HelveticaNeue-Light", 60);
		public static UIFont Regular60 = UIFont.FromName("HelveticaNeue", 60);
		public static UIFont Bold60 = UIFont.FromName("HelveticaNeue-Bold", 60);
	}
}
