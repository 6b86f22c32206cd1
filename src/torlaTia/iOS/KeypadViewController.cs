/*
 * Dial pad screen. Key taps play a tone and extend unformattedDigitsLabelText.
 * DigitsLabelTextDidChange turns that text into the display, looks for a device contact whose
 * number contains the digits, and decides which of the paste, delete, add-contact and contact
 * buttons show and whether calling is allowed. The call button asks for confirmation in an alert
 * and places the call through PlivoEndpoint.Instance with the raw digits. The country code button
 * opens the country list, and a country-change notification reformats the digits and checks again
 * whether calling is allowed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using MonoTouch.AddressBook;
using MonoTouch.AddressBookUI;
using MonoTouch.AudioToolbox;
using MonoTouch.AVFoundation;
using MonoTouch.CoreFoundation;
using MonoTouch.Foundation;
using MonoTouch.UIKit;
using Xamarin.Contacts;
using torlaTia.Core;
using torlaTia.iOS.PlivoSharp;

namespace torlaTia.iOS
{
	[Register ("KeypadViewController")]
	public class KeypadViewController : BaseViewController
	{
		private NSObject MYDefaultCountryDidUpdate;

		private UIView headerView { get; set; }
		private UILabel digitsLabel { get; set; }
		private UIButton contactLabel { get; set; }
		private UIButton addToContactsButton { get; set; }
		private UIButton deleteButton { get; set; }
		private UILongPressGestureRecognizer lpgrDeleteButton { get; set; }
		private UIButton pasteButton { get; set; }
		private UIButton countryCodeButton { get; set; }
		private BaseButton callButton { get; set; }
		private UILabel noMicAccessLabel { get; set; }
		private UIView keypadView { get; set; }
		private KeypadButton oneButton { get; set; }
		private KeypadButton twoButton { get; set; }
		private KeypadButton threeButton { get; set; }
		private KeypadButton fourButton { get; set; }
		private KeypadButton fiveButton { get; set; }
		private KeypadButton sixButton { get; set; }
		private KeypadButton sevenButton { get; set; }
		private KeypadButton eightButton { get; set; }
		private KeypadButton nineButton { get; set; }
		private KeypadButton zeroButton { get; set; }
		private UILongPressGestureRecognizer lpgrZeroButton { get; set; }
		private KeypadButton starButton { get; set; }
		private UILongPressGestureRecognizer lpgrStarButton { get; set; }
		private KeypadButton poundButton { get; set; }
		private UILongPressGestureRecognizer lpgrPoundButton { get; set; }
		/// <summary>
		/// The typed digits before formatting. The label shows the formatted form, while calls and
		/// contact matching work from this value.
		/// </summary>
		private string unformattedDigitsLabelText {
			get { return digits; }
			set { digits = value; DigitsLabelTextDidChange (); }
		}
		private string digits;
		/// <summary>
		/// The contact matched to the current digits, or null. HandleClickContactLabel opens it.
		/// </summary>
		private Contact contact { get; set; }
		/// <summary>
		/// Short click sound that the country code, delete and paste buttons play at different
		/// volumes; the call alert pauses it.
		/// </summary>
		private AVPlayer player { get; set; }

		#region Overrides
		public override void ViewDidLoad ()
		{
			base.ViewDidLoad();

			using (var pool = new NSAutoreleasePool()) {
				// Create the header with the country code, digits and delete, the contact, add,
				// paste and call buttons, the no-microphone label and the twelve keys.
				headerView = new UIView (new RectangleF (0f, 0f, 320f, 64f));
				countryCodeButton = new UIButton (new RectangleF (0f, 20f, 60f, 44f));
				digitsLabel = new UILabel (new RectangleF (60f, 20f, 200f, 44f)) { Font = MyFonts.Light26, Text = "" };
				deleteButton = new UIButton (new RectangleF (260f, 20f, 60f, 44f)) { AccessibilityLabel = "Delete" };
				lpgrDeleteButton = new UILongPressGestureRecognizer (() => unformattedDigitsLabelText = "");
				deleteButton.AddGestureRecognizer (lpgrDeleteButton);
				contactLabel = new UIButton (new RectangleF (60f, 64f, 200f, 30f));
				addToContactsButton = new UIButton (new RectangleF (10f, 64f, 44f, 30f)) { AccessibilityLabel = "Add to Contacts" };
				pasteButton = new UIButton (new RectangleF (266f, 64f, 44f, 30f)) { AccessibilityLabel = "Paste" };
				noMicAccessLabel = new UILabel (new RectangleF (0f, 94f, 320f, 20f)) { Text = "No Microphone Access", Hidden = true };
				keypadView = new UIView (new RectangleF (0f, 120f, 320f, 240f));
				callButton = new BaseButton (new RectangleF (20f, 370f, 280f, 50f), "Call");
				foreach (var view in new UIView[] { countryCodeButton, digitsLabel, deleteButton })
					headerView.AddSubview (view);
				foreach (var view in new UIView[] { headerView, contactLabel, addToContactsButton, pasteButton, noMicAccessLabel, keypadView, callButton })
					View.AddSubview (view);

				Func<int, string, int, KeypadButton> addKey = (_position, _title, _tag) => {
					var key = new KeypadButton (new RectangleF (_position % 3 * 106f, _position / 3 * 60f, 106f, 60f), _title, _tag);
					key.TouchUpInside += HandleClickKeypadButton;
					keypadView.AddSubview (key);
					return key;
				};
				oneButton = addKey (0, "1", 50);
				twoButton = addKey (1, "2", 69);
				threeButton = addKey (2, "3", 88);
				fourButton = addKey (3, "4", 135);
				fiveButton = addKey (4, "5", 154);
				sixButton = addKey (5, "6", 173);
				sevenButton = addKey (6, "7", 220);
				eightButton = addKey (7, "8", 239);
				nineButton = addKey (8, "9", 258);
				starButton = addKey (9, "*", 156);
				zeroButton = addKey (10, "0", 177);
				poundButton = addKey (11, "#", 211);

				// MyColors.Blue is null, so this assigns a null text color.
				digitsLabel.TextColor = MyColors.Blue;

				// http://www.ibm.com/developerworks/library/wa-busphone/wa-busphone-pdf.pdf
				// http://dialabc.com/sound/keypad.html
				Dictionary<string, SystemSound> tones = new Dictionary<string, SystemSound>()
				{
					{"1", new SystemSound (NSUrl.FromFilename ("sounds/1.mp3"))},
					{"2", new SystemSound (NSUrl.FromFilename ("sounds/2.mp3"))},
					{"3", new SystemSound (NSUrl.FromFilename ("sounds/3.mp3"))},
					{"4", new SystemSound (NSUrl.FromFilename ("sounds/4.mp3"))},
					{"5", new SystemSound (NSUrl.FromFilename ("sounds/5.mp3"))},
					{"6", new SystemSound (NSUrl.FromFilename ("sounds/6.mp3"))},
					{"7", new SystemSound (NSUrl.FromFilename ("sounds/7.mp3"))},
					{"8", new SystemSound (NSUrl.FromFilename ("sounds/8.mp3"))},
					{"9", new SystemSound (NSUrl.FromFilename ("sounds/9.mp3"))},
					{"0", new SystemSound (NSUrl.FromFilename ("sounds/0.mp3"))},
					{"*", new SystemSound (NSUrl.FromFilename ("sounds/star.mp3"))},
					{"#", new SystemSound (NSUrl.FromFilename ("sounds/pound.mp3"))}
				};

				// Each digit finds its button by its position in the digit buttons, for example "7"
				// gives sevenButton, while star and pound use their own fields. A key whose button
				// is missing gets no sound.
				foreach (KeyValuePair<string, SystemSound> tone in tones)
				{
					KeypadButton button;
					if (tone.Key == "*")
						button = starButton;
					else if (tone.Key == "#")
						button = poundButton;
					else
						button = new [] { zeroButton, oneButton, twoButton, threeButton, fourButton, fiveButton, sixButton, sevenButton, eightButton, nineButton }[Convert.ToInt16(tone.Key)];

					if (button == null)
						continue;

					button.systemSound = tone.Value;
				}

				countryCodeButton.TouchUpInside += HandleClickCountryCodeButton;
				deleteButton.TouchUpInside += HandleClickDeleteButton;
				pasteButton.TouchUpInside += HandleClickPasteButton;
				addToContactsButton.TouchUpInside += HandleClickAddToContactsButton;
				contactLabel.TouchUpInside += HandleClickContactLabel;
				callButton.TouchUpInside += HandleClickCallButton;
				player = new AVPlayer (NSUrl.FromFilename ("sounds/click.mp3"));
				MYDefaultCountryDidUpdate = NSNotificationCenter.DefaultCenter.AddObserver ("MYDefaultCountryDidUpdate", DefaultCountryDidUpdate);

				unformattedDigitsLabelText = "";
				SetCountryCodeButtonText ();
				AVAudioSession.SharedInstance ().RequestRecordPermission (HandleMicrophonePermissionCallback);
			}			
		}

		public override void ViewWillAppear (bool animated)
		{
		}

		/// <summary>
		/// All input follows the permission. When it is granted, the view gets a light teal
		/// background and the country, digit, contact and call controls are enabled. When it is
		/// denied, the view turns red, those controls are disabled, the no-access label shows and
		/// an alert explains how to turn access back on.
		/// </summary>
		private void HandleMicrophonePermissionCallback(bool granted)
		{
			noMicAccessLabel.Hidden = (granted);

			// Set background to green and ready, else set background to red and disable all fields/buttons
			this.View.BackgroundColor = (granted ? MyColors.TealLight : UIColor.Red);

			// Set input states
			countryCodeButton.Enabled = (granted);
			digitsLabel.Enabled = (granted);
			contactLabel.Enabled = (granted);
			pasteButton.Hidden = (!granted);
			callButton.Enabled = (granted);

			// Enable calls based on microphone permissions
			if (!granted) {
				// No Microphone, alert!
				MyAlerts.ThrowAlert("Microphone Access Denied",
				                     "This app needs access to your iPhone's microphone to work properly! The Microphone setting for torlaTia is currently disabled. You can re-enable it in app's settings:\n\n Privacy > Microphone > torlaTia > Switch to 'ON'");
			}
		}
		#endregion

		#region Event Handlers
		private void HandleClickCountryCodeButton(object sender, EventArgs e)
		{
			// Dismiss any textfields/number entry
			View.EndEditing(true);

			// Set tone
			player.Volume = 0.25f;
			player.Seek(new MonoTouch.CoreMedia.CMTime(0, 1));
			player.Play();

			// Push countries controller
			CountriesViewController countriesController = new CountriesViewController();
			// The country list is pushed on the root navigation controller, not on the tab's own
			// one.
			var navController = ((AppDelegate)UIApplication.SharedApplication.Delegate).rootNavigationController;
			navController.PushViewController(countriesController, true);
		}

		private void HandleClickKeypadButton(object sender, EventArgs e)
		{
			var button = (KeypadButton)sender;

			// Play sound
			button.systemSound.PlaySystemSound();

			// Append string based on number keypad found
			string newString;
			// Each button tag maps to one character, and an unknown tag leaves the text unchanged.
			// The character is appended to the unformatted digits, not to the label's formatted
			// text.
			switch (button.Tag)
			{
				case 50: newString = unformattedDigitsLabelText + "1"; break;
				case 69: newString = unformattedDigitsLabelText + "2"; break;
				case 88: newString = unformattedDigitsLabelText + "3"; break;
				case 135: newString = unformattedDigitsLabelText + "4"; break;
				case 154: newString = unformattedDigitsLabelText + "5"; break;
				case 173: newString = unformattedDigitsLabelText + "6"; break;
				case 220: newString = unformattedDigitsLabelText + "7"; break;
				case 239: newString = unformattedDigitsLabelText + "8"; break;
				case 258: newString = unformattedDigitsLabelText + "9"; break;
				case 177: newString = unformattedDigitsLabelText + "0"; break;
				case 156: newString = unformattedDigitsLabelText + "*"; break;
				case 211: newString = unformattedDigitsLabelText + "#"; break;
				default: newString = unformattedDigitsLabelText; break;
			}

			unformattedDigitsLabelText = newString;
		}

		/// <summary>
		/// Does nothing when no digits are typed; otherwise it drops the last character, so "5551"
		/// becomes "555".
		/// </summary>
		private void HandleClickDeleteButton (object sender, EventArgs e)
		{
			// If no digits remain, get out
			if (String.IsNullOrEmpty(unformattedDigitsLabelText))
				return;

			// Play tone and remove digit
			player.Volume = 0.35f;
			player.Seek(new MonoTouch.CoreMedia.CMTime(0, 1));
			player.Play();
			
			// Follow option routes
			var digitsText = unformattedDigitsLabelText;

			// Remove letter
			unformattedDigitsLabelText = digitsText.Substring(0, digitsText.Length - 1);
		}

		/// <summary>
		/// The clipboard string, which may be null, replaces the typed digits as it is.
		/// </summary>
		private void HandleClickPasteButton (object sender, EventArgs e)
		{
			// Get clipboard string
			var pasteText = UIPasteboard.General.String;
			
			// Play tone and set text
			player.Volume = 0.35f;
			player.Seek(new MonoTouch.CoreMedia.CMTime(0, 1));
			player.Play();
			
			unformattedDigitsLabelText = pasteText;
		}
		
		/// <summary>
		/// Presents an empty new-contact form inside its own navigation controller, styled with the
		/// header image. Saving and Cancel both dismiss the visible controller of the navigation
		/// stack that VisibleViewController() returns.
		/// </summary>
		private void HandleClickAddToContactsButton (object sender, EventArgs e)
		{
			ABNewPersonViewController viewContactController = new ABNewPersonViewController();

			viewContactController.NewPersonComplete += delegate (object obj, ABNewPersonCompleteEventArgs ea)
			{
				this.VisibleViewController().NavigationController.VisibleViewController.DismissViewController(true, null);
			};

			UINavigationController navigationController = new UINavigationController(viewContactController);
			navigationController.NavigationBar.SetBackgroundImage(MyImages.HeaderBackground, UIBarMetrics.Default);
			navigationController.NavigationBar.Translucent = false;

			viewContactController.NavigationItem.LeftBarButtonItem = new UIBarButtonItem(UIBarButtonSystemItem.Cancel, delegate
			{
				this.VisibleViewController().NavigationController.VisibleViewController.DismissViewController(true, null);
			});

			this.VisibleViewController().NavigationController.PresentViewController(navigationController, true, null);
		}
		
		/// <summary>
		/// Acts only when the digits matched a contact: it shows that contact in an address book
		/// person view whose Cancel button dismisses it.
		/// </summary>
		private void HandleClickContactLabel(object sender, EventArgs e)
		{
			// Setup based on phone contact
			if (contact != null)
			{
				var unknownController = new ABUnknownPersonViewController () { AllowsActions = true, DisplayedPerson = contact.AsABPerson() };
				unknownController.NavigationItem.LeftBarButtonItems = new UIBarButtonItem[] { new UIBarButtonItem(UIBarButtonSystemItem.Cancel, (s, args) => {unknownController.DismissViewController(true, null); }) };

				var unknownNavController = new UINavigationController(unknownController);

				unknownNavController.NavigationBar.SetBackgroundImage(MyImages.HeaderBackground, UIBarMetrics.Default);
				unknownNavController.NavigationBar.Translucent = false;

				this.VisibleViewController().NavigationController.PresentViewController(unknownNavController, true, null);
			}
		}

		/// <summary>
		/// The alert shows the contact button's title when it has one, otherwise the formatted
		/// digits. Cancel is index 0 and Call Now is the first other button.
		/// </summary>
		private void HandleClickCallButton(object sender, EventArgs e)
		{
			var alert = new MyPlivoAlertView
			{
				Title = false,
				Message = !String.IsNullOrEmpty(contactLabel.Title(UIControlState.Normal)) ? contactLabel.Title(UIControlState.Normal) : Helpers.FormatPhoneNumber (unformattedDigitsLabelText),
				CancelButtonIndex = 0
			};

			alert.AddButton("Cancel");
			alert.AddButton("Call Now");

			alert.Clicked += (s, args) =>
			{
				// Call Now places the call with the raw digits and gives the endpoint an action
				// that pauses the click sound; any other button pauses the sound at once.
				if (args.ButtonIndex == alert.FirstOtherButtonIndex)
				{
					Action handleDismiss = delegate { player.Pause(); };

					PlivoEndpoint.Instance.Call(unformattedDigitsLabelText, handleDismiss);
				}
				else
				{
					player.Pause();
				}
			};

			alert.Show();
		}
		#endregion

		/// <summary>
		/// Rebuilds the screen from unformattedDigitsLabelText, on every change of it.
		/// </summary>
		private void DigitsLabelTextDidChange() 
		{			
			// With no digits the screen returns to its idle state: the contact button shows
			// "Available" with no image, there is no matched contact and calling is enabled.
			if (String.IsNullOrEmpty(unformattedDigitsLabelText))
			{
				addToContactsButton.Hidden = true;
				pasteButton.Hidden = false;			
				deleteButton.Hidden = true;
				lpgrDeleteButton.Enabled = false;

				// Remove textView if its there, if not create one
				if (contactLabel.Hidden == true)
				{
					contactLabel.Hidden = false;
				}

				contactLabel.SetImage(null, UIControlState.Normal);
				contactLabel.SetTitle("Available", UIControlState.Normal);
				contactLabel.SetTitle("Available", UIControlState.Highlighted);
				contactLabel.Enabled = true;

				contact = null;

				callButton.Enabled = true;
			}
			else
			{				
				pasteButton.Hidden = true;
				deleteButton.Hidden = false;
				lpgrDeleteButton.Enabled = true;

				// Matching compares digits only. Example: the typed "(555) 12" becomes "55512",
				// and a stored "+1 555-1234" becomes "15551234", which contains it, so that
				// contact matches. The first match in appDelegate.contacts order wins.
				var cleanedString = Regex.Replace(unformattedDigitsLabelText, @"[^\d]", "");
				
				Func<Contact, bool> predicate = c =>
				{
					if (c.Phones.Any(p => Regex.Replace(p.Number, @"[^\d]", "").Contains(cleanedString)))
						return true;
					
					return false;
				};

				var filteredContact = ((AppDelegate)UIApplication.SharedApplication.Delegate).contacts.FirstOrDefault(predicate);

				if (filteredContact != null)
				{
					// Set Contact Label Stuff
					UIImage image = null;
					
					// Falls back to the default icon when the contact has no thumbnail.
					if ((filteredContact.GetThumbnail() != null))
					{
						image = filteredContact.GetThumbnail();
					}
					else
					{
						image = MyImages.ContactDefaultIcon;
					}

					contactLabel.SetTitle(filteredContact.DisplayName, UIControlState.Normal);
					contactLabel.SetTitle(filteredContact.DisplayName, UIControlState.Highlighted);
					
					// Scale Image to match button
					var scaleFactor = Math.Min(contactLabel.Frame.Width, contactLabel.Frame.Height);
					scaleFactor = scaleFactor / Math.Max(image.Size.Width, image.Size.Height);
					var size = new SizeF((int)(image.Size.Width * scaleFactor), (int)(image.Size.Height * scaleFactor));
					
					// A scale of 0 renders at the main screen's scale, which keeps the thumbnail
					// sharp on high-density displays.
					UIGraphics.BeginImageContextWithOptions(size, false, 0.0f);
					image.Draw(new RectangleF(0f, 0f, size.Width, size.Height));					
					var normalImage = UIGraphics.GetImageFromCurrentImageContext();
					UIGraphics.EndImageContext();
					
					contactLabel.SetImage(normalImage, UIControlState.Normal);
					// The highlighted state uses the same image tinted with BlueLight.
					contactLabel.SetImage(GlobalFunctions.Tint(normalImage, MyColors.BlueLight), UIControlState.Highlighted);
					normalImage = null;
					

					// The button shows again and stays enabled, so a tap opens the contact
					contactLabel.Hidden = false;
					contactLabel.Enabled = true;
					
					// The match is kept so that HandleClickContactLabel can open it.
					contact = filteredContact;

					addToContactsButton.Hidden = true;
					callButton.Enabled = true;
				}
				else
				{
					// With no match the screen offers to add a contact and hides the contact
					// button.
					addToContactsButton.Hidden = false;

					// Remove textView if its there, if not create one
					if (contactLabel.Hidden == false)
					{
						contactLabel.Hidden = true;
					}

					// Manage Call Credits
					if (Helpers.CanCallNumber(cleanedString, Helpers.CheckSuccessfulSubscription())) {
						callButton.Enabled = true;
					} else {
						callButton.Enabled = false;
					}
				}
			}
			
			// This runs in both branches, so the label shows the formatted typed digits whenever
			// this method returns.
			digitsLabel.Text = GlobalFunctions.FormatPhoneNumber(unformattedDigitsLabelText);
		}
		
		/// <summary>
		/// Does nothing while countryCodeButton is null. Otherwise it shows the account's default
		/// country code in upper case and checks again whether the raw digits can be called.
		/// </summary>
		public void SetCountryCodeButtonText()
		{
			if (countryCodeButton != null)
			{
				var selectedCountryCode = Request.account_model.default_country_code.ToUpper();
				countryCodeButton.SetTitle(selectedCountryCode, UIControlState.Normal);
				countryCodeButton.SetTitle(selectedCountryCode, UIControlState.Highlighted);

				if (Helpers.CanCallNumber(unformattedDigitsLabelText, Helpers.CheckSuccessfulSubscription())) {
					callButton.Enabled = true;
				} else {
					callButton.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Helpers.UpdateData runs before the title and the digits are refreshed from
		/// Request.account_model and GlobalFunctions.FormatPhoneNumber.
		/// </summary>
		private void DefaultCountryDidUpdate(NSNotification notification)
		{
			Helpers.UpdateData();
			SetCountryCodeButtonText();
			digitsLabel.Text = GlobalFunctions.FormatPhoneNumber(unformattedDigitsLabelText);
		}
		#region Clean Memory
		public override void ReleaseDesignerOutlets ()
		{
			base.ReleaseDesignerOutlets ();
		}

		/// <summary>
		/// Removes the country observer, if one was registered, before the base disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			ReleaseDesignerOutlets ();
			if (MYDefaultCountryDidUpdate != null)
			{
				NSNotificationCenter.DefaultCenter.RemoveObserver(MYDefaultCountryDidUpdate);
				MYDefaultCountryDidUpdate = null;
			}
			
			base.Dispose(disposing);
		}
		#endregion
	}
}
