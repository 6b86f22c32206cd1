/*
 * Tab bar shown after sign in, holding the contacts, keypad and account screens. Each tab names
 * its normal and selected icon images. The array is created along with the controller and assigned
 * as its tabs when the view loads, and the navigation bar is hidden each time this controller
 * appears.
 */
using System;
using MonoTouch.Foundation;
using MonoTouch.UIKit;

namespace torlaTia.iOS
{
	[Register ("TabBarController")]
	public class TabBarController : UITabBarController
	{
		AppDelegate appDelegate;
		public bool shouldDispose = false;

		/// <summary>
		/// Array order sets the tab order: index 0 is contacts, 1 is keypad and 2 is account, the
		/// same index AppDelegate reads from SelectedIndex.
		/// </summary>
		public BaseViewController[] tabs = {   new ContactsViewController { Title = "Contacts", tabBarItemImageName = "tab_contacts.png", tabBarItemImageSelectedName = "tab_contacts_selected.png" },
			                                                        new KeypadViewController { Title = "Keypad", tabBarItemImageName = "tab_keypad.png", tabBarItemImageSelectedName = "tab_keypad_selected.png" },
			                                                           new AccountViewController { Title = "Account", tabBarItemImageName = "tab_account.png", tabBarItemImageSelectedName = "tab_account_selected.png" }};

		public TabBarController ()
			: base ("TabBarController", null)
		{
		}

		#region Overrides
		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();

			// Ini controllers array and style
			ViewControllers = tabs;

			// Set up appDelegate
			appDelegate = (AppDelegate) UIApplication.SharedApplication.Delegate;
		}

		public override void ViewWillAppear (bool animated)
		{
			NavigationController.SetNavigationBarHidden(true, true);
		}

		public override void ViewDidDisappear (bool animated)
		{
			base.ViewDidDisappear (animated);
		}
		#endregion

		public void ReleaseDesignerOutlets() {}

		#region Clean Memory	
		protected override void Dispose(bool disposing)
		{
			ReleaseDesignerOutlets ();
			base.Dispose(disposing);
		}
		#endregion
	}
}
