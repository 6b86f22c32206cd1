/*
 * A phone number row of the contact detail screen. Its tag is the number's position in the
 * contact, its background image view carries the number, and its delete button shows in manage
 * mode. actionSheet is the row's open action sheet, if any.
 */
using System.Drawing;
using MonoTouch.UIKit;
using Xamarin.Contacts;

namespace torlaTia.iOS
{
	public class PhoneNumberView : UIButton
	{
		public UIButton deleteButton { get; set; }
		public BackgroundImageView backgroundImageView { get; set; }
		public UIActionSheet actionSheet { get; set; }

		public PhoneNumberView (RectangleF _frame, Phone _phone, int _tag) : base (_frame)
		{
			Tag = _tag;
			SetTitle (_phone.Label + " " + _phone.Number, UIControlState.Normal);

			backgroundImageView = new BackgroundImageView (new PointF (_frame.Width / 2f, _frame.Height / 2f)) { phoneNumber = _phone.Number, Hidden = true };
			deleteButton = new UIButton (new RectangleF (_frame.Width, 0f, 40f, _frame.Height)) { AccessibilityLabel = "Delete", Hidden = true };
			deleteButton.TouchUpInside += (sender, e) => DeleteButtonDidClickWithPhoneNumber (this);

			AddSubview (backgroundImageView);
			AddSubview (deleteButton);
		}

		/// <summary>
		/// Closes the row's action sheet, if one is open, so that the next tap starts afresh.
		/// </summary>
		public void DeleteButtonDidClickWithPhoneNumber (PhoneNumberView _phoneNumberView)
		{
			if (_phoneNumberView.actionSheet == null)
				return;
			_phoneNumberView.actionSheet.DismissWithClickedButtonIndex (_phoneNumberView.actionSheet.CancelButtonIndex, true);
			_phoneNumberView.actionSheet = null;
		}
	}
}
