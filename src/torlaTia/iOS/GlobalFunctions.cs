/*
 * Helpers the screens share: number formatting, image tinting, button background colors and the
 * controller the user sees.
 */
using System.Drawing;
using MonoTouch.CoreGraphics;
using MonoTouch.UIKit;
using torlaTia.Core;

namespace torlaTia.iOS
{
	public static class GlobalFunctions
	{
		public static string FormatPhoneNumber (string _number)
		{
			return Helpers.FormatPhoneNumber (_number);
		}

		/// <summary>
		/// The image's shape filled with _color.
		/// </summary>
		public static UIImage Tint (UIImage _image, UIColor _color)
		{
			var rect = new RectangleF (PointF.Empty, _image.Size);
			UIGraphics.BeginImageContextWithOptions (_image.Size, false, _image.CurrentScale);
			_color.SetFill ();
			UIGraphics.RectFill (rect);
			_image.Draw (rect, CGBlendMode.DestinationIn, 1f);
			var tinted = UIGraphics.GetImageFromCurrentImageContext ();
			UIGraphics.EndImageContext ();
			return tinted;
		}

		/// <summary>
		/// Gives the button a plain _color background in _state.
		/// </summary>
		public static void SetBackgroundColor (this UIButton _button, UIColor _color, UIControlState _state)
		{
			UIGraphics.BeginImageContext (new SizeF (1f, 1f));
			_color.SetFill ();
			UIGraphics.RectFill (new RectangleF (0f, 0f, 1f, 1f));
			_button.SetBackgroundImage (UIGraphics.GetImageFromCurrentImageContext (), _state);
			UIGraphics.EndImageContext ();
		}

		/// <summary>
		/// The controller on top of the navigation stack that holds _controller.
		/// </summary>
		public static UIViewController VisibleViewController (this UIViewController _controller)
		{
			return _controller.NavigationController.TopViewController;
		}
	}
}
