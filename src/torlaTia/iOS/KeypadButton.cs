/*
 * A key of the dial pad: its title is the character it adds, its tag tells the keypad which key
 * it is, and systemSound is the tone it plays.
 */
using System.Drawing;
using MonoTouch.AudioToolbox;
using MonoTouch.UIKit;

namespace torlaTia.iOS
{
	public class KeypadButton : UIButton
	{
		public SystemSound systemSound { get; set; }

		public KeypadButton (RectangleF _frame, string _title, int _tag) : base (_frame)
		{
			SetTitle (_title, UIControlState.Normal);
			Tag = _tag;
		}
	}
}
