/*
 * Entrance and movement animations shared by the screens. Each takes its delay or duration in
 * seconds.
 */
using System.Drawing;
using MonoTouch.Foundation;
using MonoTouch.UIKit;

namespace torlaTia.iOS
{
	public static class AnimationHelpers
	{
		public static void AnimateAndFadeInControl (UIView _control, float _delay, float _duration)
		{
			_control.Alpha = 0f;
			UIView.Animate (_duration, _delay, UIViewAnimationOptions.CurveEaseOut, () => _control.Alpha = 1f, null);
		}

		/// <summary>
		/// The control grows from a point 20 points above its center down into its frame.
		/// </summary>
		public static void AnimateControlForDropGrow (UIView _control, float _delay, float _duration)
		{
			var frame = _control.Frame;
			_control.Alpha = 0f;
			_control.Frame = new RectangleF (_control.Center.X, frame.Y - 20f, 0f, 0f);
			UIView.Animate (_duration, _delay, UIViewAnimationOptions.CurveEaseOut, () => { _control.Frame = frame; _control.Alpha = 1f; }, null);
		}

		/// <summary>
		/// Moves the view's center by _x and _y points, then runs _completion.
		/// </summary>
		public static void AnimateCenter (this UIView _view, float _x, float _y, float _duration, NSAction _completion)
		{
			UIView.Animate (_duration, () => _view.Center = new PointF (_view.Center.X + _x, _view.Center.Y + _y), _completion);
		}
	}
}
