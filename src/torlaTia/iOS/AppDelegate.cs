/*
 * Application delegate that holds state the screens share: the root navigation and tab bar
 * controllers, the device contact list that the contacts screen fills and the keypad reads, and a
 * flag the contact detail screen clears while a call prompt is open. After the first activation,
 * each later activation asks the selected tab to refresh, provided the root stack starts with the
 * login screen.
 */
using System;
using System.Collections.Generic;
using MonoTouch.Foundation;
using MonoTouch.AVFoundation;
using MonoTouch.UIKit;
using Xamarin.Contacts;
using torlaTia.iOS.PlivoSharp;

namespace torlaTia.iOS
{
	[Register ("AppDelegate")]
	public class AppDelegate : UIApplicationDelegate
	{
		/// <summary>
		/// Lets OnActivated skip the launch activation, so refreshes happen only on later
		/// activations.
		/// </summary>
		private bool firstActivation = true;

		private UIWindow window { get; set; }

		public RootNavigationController rootNavigationController { get; set; }

		public TabBarController tabBarController { get; set; }

		/// <summary>
		/// ContactsViewController replaces this list after each address book load, and
		/// KeypadViewController searches it for a contact whose number matches the typed digits.
		/// </summary>
		public List<Contact> contacts = new List<Contact>();

		public DateTime lastAppUpdate;
		public bool canClickCountries = false;

		public AppDelegate ()
		{
		}

		#region Application lifecycle
		/// <summary>
		/// Sets the voice endpoint, then shows the window with the sign-in screen at the root of
		/// the root navigation stack.
		/// </summary>
		public override bool FinishedLaunching (UIApplication _app, NSDictionary _options)
		{
			PlivoEndpoint.Instance = new MyPlivoEndpoint ();

			window = new UIWindow (UIScreen.MainScreen.Bounds);
			rootNavigationController = new RootNavigationController (new LoginViewController ());
			window.RootViewController = rootNavigationController;
			window.MakeKeyAndVisible ();
			return true;
		}

		public override void OnActivated (UIApplication _app)
		{
			if (firstActivation)
			{
				firstActivation = false;
			}
			else
			{
				// The refresh runs only when the first controller in the root stack is the login
				// screen, which is the stack the tab bar controller is appended to after sign in.
				// The selected tab is refreshed only if it is a BaseViewController, and only once
				// sign-in has made the tab bar.
				var rootViewController = rootNavigationController.ViewControllers[0];
				var loginViewController = rootViewController as LoginViewController;
				if (loginViewController != null && tabBarController != null)
				{
					BaseViewController controller = tabBarController.ViewControllers[tabBarController.SelectedIndex] as BaseViewController;
					if (controller != null)
						controller.UpdateViewController();
				}
			}
		}

		public override void DidEnterBackground (UIApplication _app)
		{
		}

		public override void ReceiveMemoryWarning (UIApplication application)
		{
		}

		public override void WillTerminate (UIApplication application)
		{
		}

		#region Notifications

		public override void ReceivedLocalNotification (UIApplication _app, UILocalNotification _notification)
		{
		}

		#endregion
		#endregion

		#region Setup
		private void DoDatabaseSetup() {}

		private void DoReachabilitySetup() {}

		private void ResetAppBadge(UIApplication _app) {}

		private void DoLocalNotificationCheck(NSDictionary _options) {}

		private void HandleReachabilityChanged(object _sender, EventArgs _e) {}
		#endregion
	}
}
