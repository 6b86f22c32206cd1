/*
 * Contact detail screen. It shows a contact's phone number rows and lets the user call a number
 * after a confirmation alert, open the contact in an address book view, and add or remove the
 * contact as a favourite through the API. Manage mode slides every phone number row sideways and
 * reveals its delete control; a row tap then offers an action sheet instead of opening the
 * contact. Favourite changes store the favourites the server returns and then refresh the screen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MonoTouch.AddressBook;
using MonoTouch.AddressBookUI;
using MonoTouch.CoreAnimation;
using MonoTouch.Foundation;
using MonoTouch.UIKit;
using Xamarin.Contacts;
using SDWebImage;
using torlaTia.Core;
using torlaTia.iOS.PlivoSharp;

namespace torlaTia.iOS
{
	[Register ("ContactDetailViewController")]
	public partial class ContactDetailViewController : BaseViewController
	{
		private AppDelegate appDelegate;
		/// <summary>
		/// The manage button toggles this. It decides the button title and what a phone row tap
		/// does.
		/// </summary>
		private bool isManaging;
		private NSObject MYContactDetailsDidUpdate;
		/// <summary>
		/// HandleClickManageButton sets this true on entry and false at its end, before the row
		/// animations finish.
		/// </summary>
		private bool locker;
		private string backButtonTitle;

		private UIView headerView { get; set; }
		private UIBarButtonItem manageButton { get; set; }
		private BaseScrollView scrollView { get; set; }
		private UIImageView contactImageView { get; set; }
		private UILabel nameLabel { get; set; }
		private List<UIButton> phoneNumbersViews { get; set; }
		private UIButton addFavoriteButton { get; set; }
		private UIButton removeFavoriteButton { get; set; }
		private Contact contact { get; set; }
		private bool isFavorite { get; set; }

		public ContactDetailViewController (Contact _contact)
		{
			contact = _contact;
			Title = _contact.DisplayName;
		}

		#region Overrides
		public override void ViewDidLoad ()
		{
			base.ViewDidLoad();

			appDelegate = (AppDelegate) UIApplication.SharedApplication.Delegate;

			// Create the header with Back and Manage, the scroll view with the picture, the name
			// and the favorite buttons; LayoutContactDetails adds the phone number rows.
			manageButton = new UIBarButtonItem ("Manage", UIBarButtonItemStyle.Plain, HandleClickManageButton);
			var backButton = new UIBarButtonItem ("Back", UIBarButtonItemStyle.Plain, (s, e) => NavigationController.PopViewControllerAnimated (true));
			headerView = new UIToolbar (new RectangleF (0f, 0f, 320f, 64f)) { Items = new [] { backButton, manageButton } };
			scrollView = new BaseScrollView (new RectangleF (0f, 64f, 320f, View.Frame.Height - 64f));
			contactImageView = new UIImageView (new RectangleF (10f, 10f, 60f, 60f));
			nameLabel = new UILabel (new RectangleF (80f, 10f, 230f, 60f)) { Font = MyFonts.Bold20 };
			addFavoriteButton = new BaseButton (RectangleF.Empty, "Add Favorite");
			addFavoriteButton.TouchUpInside += HandleClickAddFavoriteButton;
			removeFavoriteButton = new BaseButton (RectangleF.Empty, "Remove Favorite");
			removeFavoriteButton.TouchUpInside += HandleClickRemoveFavoriteButton;
			phoneNumbersViews = new List<UIButton> ();
			foreach (var view in new UIView[] { contactImageView, nameLabel, addFavoriteButton, removeFavoriteButton })
				scrollView.AddSubview (view);
			View.AddSubview (headerView);
			View.AddSubview (scrollView);
			LayoutContactDetails ();

			// Centers the background horizontally on the header and vertically in the area below
			// it. Example: a header at y 0 with height 64 and a scroll view 400 tall give a center
			// y of 64 + 200 = 264.
			var backgroundImageView = new BackgroundImageView (new PointF (headerView.Center.X, ((headerView.Frame.Y + headerView.Frame.Height) + scrollView.Frame.Height / 2f)));
			this.View.InsertSubviewBelow(backgroundImageView, headerView);

			// The title follows isManaging: Done while managing, Manage otherwise.
			if (isManaging) {
				manageButton.Title = "Done";
			}
			else {
				manageButton.Title = "Manage";
			}
		}

		public override void ViewWillAppear (bool animated)
		{
		}
		#endregion

		#region Layout
		/// <summary>
		/// Lays the screen out again from the contact and the stored favorites.
		/// </summary>
		public override void UpdateViewController ()
		{
			LayoutContactDetails ();
			base.UpdateViewController ();
		}

		/// <summary>
		/// Shows the picture and name, makes one row per phone number, tagged with the number's
		/// position, reads whether the contact is a favorite and lays the buttons out.
		/// </summary>
		private void LayoutContactDetails ()
		{
			contactImageView.Image = contact.GetThumbnail () ?? MyImages.ContactDefaultIcon;
			nameLabel.Text = contact.DisplayName;

			phoneNumbersViews.ForEach (view => view.RemoveFromSuperview ());
			phoneNumbersViews = new List<UIButton> ();
			var y = 80f;
			foreach (var phone in contact.Phones) {
				var phoneNumberView = new PhoneNumberView (new RectangleF (0f, y, 320f, 44f), phone, phoneNumbersViews.Count);
				phoneNumberView.TouchUpInside += HandleClickPhoneNumberView;
				phoneNumbersViews.Add (phoneNumberView);
				scrollView.AddSubview (phoneNumberView);
				y += 44f;
			}

			isFavorite = LocalDataManager.Instance.GetRecentContacts ().Contains (contact.Id);
			LayoutButtons (0);
		}

		/// <summary>
		/// Places the favorite buttons under the last phone number row over _duration seconds and
		/// shows Add or Remove as isFavorite says.
		/// </summary>
		private void LayoutButtons (float _duration)
		{
			var y = phoneNumbersViews.Select (view => view.Frame.Bottom).DefaultIfEmpty (80f).Max () + 20f;
			UIView.Animate (_duration, () => {
				addFavoriteButton.Frame = new RectangleF (10f, y, 300f, 44f);
				removeFavoriteButton.Frame = addFavoriteButton.Frame;
			}, null);
			addFavoriteButton.Hidden = isFavorite;
			removeFavoriteButton.Hidden = !isFavorite;
			scrollView.ContentSize = scrollView.CalculateContentSize ();
		}
		#endregion

		#region Events
		private void HandleClickManageButton (object sender, EventArgs e)
		{
			locker = true;
			
			var scrollViewSubviews = scrollView.Subviews;
			
			if (isManaging)
			{
				manageButton.Title = "Manage";
				isManaging = false;
			}
			else
			{
				manageButton.Title = "Done";
				isManaging = true;
			}

			// Only PhoneNumberView subviews move; the rest of the scroll view content stays in
			// place.
			foreach (var subview in scrollViewSubviews)
			{
				if (subview is PhoneNumberView)
				{
					var button = subview as PhoneNumberView;
					var deleteButton = button.deleteButton;
					var backgroundImageView = button.backgroundImageView;
					
					// Get the direction in which to animate
					var phoneNumberViewDiff = headerView.Frame.X + headerView.Frame.Width - button.Frame.X - button.Frame.Width;
					
					if (isManaging)
					{
						// The completion runs after the animation. In manage mode it calls
						// DeleteButtonDidClickWithPhoneNumber on the row and shows the delete
						// button and row background; otherwise it hides them. Both paths then
						// recompute the scroll content size and lay the buttons out again.
						button.AnimateCenter(phoneNumberViewDiff - 40, 0f, 0.8f, () => {
							button.DeleteButtonDidClickWithPhoneNumber(button);
							deleteButton.Hidden = false;
							backgroundImageView.Hidden = false;
							scrollView.ContentSize = scrollView.CalculateContentSize();
							LayoutButtons(0);
						});
					}
					else
					{
						button.AnimateCenter(phoneNumberViewDiff, 0f, 0.8f, () => {
							deleteButton.Hidden = true;
							backgroundImageView.Hidden = true;
							scrollView.ContentSize = scrollView.CalculateContentSize();
							LayoutButtons(0);
						});
					}
				}
			}

			locker = false;
		}

		/// <summary>
		/// Finds the number by matching the event identifier to a row tag; if no row matches,
		/// phoneNumber stays null. canClickCountries stays false while the alert is open and is set
		/// back to true whichever button is chosen.
		/// </summary>
		private void HandlePerformDefaultAction (object sender, ABPersonViewPerformDefaultActionEventArgs e)
		{
			string phoneNumber = null;

			phoneNumbersViews.ForEach((button) => { if (e.Identifier == button.Tag) phoneNumber = ((PhoneNumberView)button).backgroundImageView.phoneNumber; });

			appDelegate.canClickCountries = false;

			var alert = new MyPlivoAlertView
			{
				Title = false,
				Message = !String.IsNullOrEmpty(contact.DisplayName) ? contact.DisplayName : Helpers.FormatPhoneNumber(phoneNumber),
				CancelButtonIndex = 0
			};

			alert.AddButton("Cancel");
			alert.AddButton("Call Now");

			alert.Clicked += (s, args) => {
				// Call Now dials the row's number with an empty dismissal action.
				if (args.ButtonIndex == alert.FirstOtherButtonIndex) {
					Action handleDismiss = delegate {};

					PlivoEndpoint.Instance.Call(phoneNumber, handleDismiss);
				}
				
				appDelegate.canClickCountries = true;
			};

			alert.Show();
		}

		/// <summary>
		/// A row tap takes one of three paths. A row that already has an action sheet calls
		/// DeleteButtonDidClickWithPhoneNumber. In manage mode a new action sheet titled with the
		/// number is created, stored on the row and shown. Otherwise the contact opens in an
		/// address book view.
		/// </summary>
		private void HandleClickPhoneNumberView(object sender, EventArgs e)
		{
			var button = sender as PhoneNumberView;
			var phoneNumber = button.backgroundImageView.phoneNumber;

			if (button.actionSheet != null)
			{
				button.DeleteButtonDidClickWithPhoneNumber(button);
			}
			else if (isManaging)
			{
				var actionSheet = new UIActionSheet() { Title = phoneNumber };

				actionSheet.AddButton("Edit Record");
				actionSheet.AddButton("Cancel");
				// Cancel is index 1, after Edit Record at index 0.
				actionSheet.CancelButtonIndex = 1;
				
				// Every choice, Cancel included, runs DeleteButtonDidClickWithPhoneNumber on the
				// row.
				actionSheet.Clicked += (s, args) => {
					button.DeleteButtonDidClickWithPhoneNumber(button);
				};
				
				button.actionSheet = actionSheet;
				
				actionSheet.ShowInView(button);
			}
			else
			{
				ABPerson edit_person;

				// Both branches convert the contact with AsABPerson. When access is not
				// authorized, the conversion runs while a new ABAddressBook instance is open, and
				// that instance is disposed at the end of the using block.
				if (ABAddressBook.GetAuthorizationStatus() == ABAuthorizationStatus.Authorized)
				{
					// Access is established upon login.
					edit_person = contact.AsABPerson();
				}
				else
				{
					using (ABAddressBook ab = new ABAddressBook())
					{
						edit_person = contact.AsABPerson();
					}
				}
				
				ABUnknownPersonViewController unknownController = new ABUnknownPersonViewController() { AllowsActions = true, DisplayedPerson = edit_person };
				unknownController.PerformDefaultAction += HandlePerformDefaultAction;
				unknownController.NavigationItem.RightBarButtonItem = new UIBarButtonItem(UIBarButtonSystemItem.Cancel, (s, args) =>
										{ unknownController.DismissViewController(true, null); });
				
				var unknownNavController = new UINavigationController(unknownController);

				// On iOS 6 the presented stack's back button uses backButtonTitle.
				if (MyConfig.isiOS6) {
					unknownNavController.TopViewController.NavigationItem.BackBarButtonItem = new UIBarButtonItem(backButtonTitle, UIBarButtonItemStyle.Plain, null);
				}
				
				unknownNavController.NavigationBar.SetBackgroundImage(MyImages.HeaderBackground, UIBarMetrics.Default);
				unknownNavController.NavigationBar.Translucent = false;
				
				this.NavigationController.PresentViewController(unknownNavController, true, null);
			}
		}

		/// <summary>
		/// Sends the contact id with user_md5 from Request.account_model and Request.SOURCE_IOS.
		/// The callback casts the response to APP_ContactModel, stores its favorites and then
		/// refreshes the screen.
		/// </summary>
		private void HandleClickAddFavoriteButton(object sender, EventArgs e)
		{
			var userModel = Request.account_model;

			var data = new { data_source = Request.SOURCE_IOS, user_md5 = userModel.user_md5, favorite = contact.Id };

			Request.RunAPI(Request.TYPE_ADD_CONTACT, data, model => { LocalDataManager.Instance.SaveRecentContactsFromArray(((APP_ContactModel)model).favorites); UpdateViewController(); });
		}

		/// <summary>
		/// Uses the same request shape as adding, sent with TYPE_REMOVE_CONTACT.
		/// </summary>
		private void HandleClickRemoveFavoriteButton(object sender, EventArgs e)
		{
			var userModel = Request.account_model;

			var data = new { data_source = Request.SOURCE_IOS, user_md5 = userModel.user_md5, favorite = contact.Id };

			Request.RunAPI(Request.TYPE_REMOVE_CONTACT, data, model => { LocalDataManager.Instance.SaveRecentContactsFromArray(((APP_ContactModel)model).favorites); UpdateViewController(); });
		}

		/// <summary>
		/// Passes the contact-details notification on to LayoutContactDetails.
		/// </summary>
		private void ContactDetailsDidUpdate(NSNotification notification)
		{
			LayoutContactDetails();
		}
		#endregion
		#region Clean Memory
		public override void ReleaseDesignerOutlets ()
		{
			base.ReleaseDesignerOutlets ();
		}

		/// <summary>
		/// Removes the details observer, if one was registered, before the base disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			ReleaseDesignerOutlets ();
			if (MYContactDetailsDidUpdate != null)
			{
				NSNotificationCenter.DefaultCenter.RemoveObserver(MYContactDetailsDidUpdate);
				MYContactDetailsDidUpdate = null;
			}
			base.Dispose(disposing);
		}
		#endregion
	}
}
