/*
 * Static helpers that show a UIAlertView with a single Ok button and no delegate, for the network
 * and call-failed messages; the update message adds a Rate It button.
 */
using System;
using MonoTouch.UIKit;
using SDWebImage;

namespace torlaTia.iOS
{
	public static class MyAlerts {
		public static void ThrowAlert (string _title, string _message)
		{
			UIAlertView alertView = new UIAlertView (_title, _message, null, "Ok", null);
			alertView.Show ();
		}
		
		public static void ThrowNetworkAlert ()
		{
			ThrowAlert ("Connection Failed", "A network connection could not be confirmed. Please check your internet connection and try again in a few moments.");
		}
		
		public static void ThrowCallFailedAlert ()
		{
			ThrowAlert ("Call Failed", "Please check your network connection and/or login information and try again in a few moments.");
		}

		public static void ThrowRateAlert()
		{
			// The dismissal handler deletes the file that SDImageCache maps to the key
			// "app_updates_", if the file exists. The rate handler opens the store URL first and
			// then deletes the same file.
			EventHandler<UIButtonEventArgs> handleDismiss;
			EventHandler<UIButtonEventArgs> handleRateIt;

			handleDismiss = delegate 
			{
				var file = SDImageCache.SharedImageCache.DefaultCachePathForKey("app_updates_");

				if (MonoTouch.Foundation.NSFileManager.DefaultManager.FileExists(file))
				{
					MonoTouch.Foundation.NSFileManager.DefaultManager.Remove(file);
				}
			};

			handleRateIt = delegate 
			{
				UIApplication.SharedApplication.OpenUrl(new MonoTouch.Foundation.NSUrl("http://itunes.apple.com/us/app/torlatia/idAPP_STORE_ID"));

				var file = SDImageCache.SharedImageCache.DefaultCachePathForKey("app_updates_");

				if (MonoTouch.Foundation.NSFileManager.DefaultManager.FileExists(file))
				{
					MonoTouch.Foundation.NSFileManager.DefaultManager.Remove(file);
				}
			};

			// Ok runs the dismissal handler and Rate It the rate handler.
			UIAlertView alertView = new UIAlertView ("Please Update", "Your current version of torlaTia is outdated", null, "Ok", "Rate It");
			alertView.Clicked += (s, e) => (e.ButtonIndex == alertView.CancelButtonIndex ? handleDismiss : handleRateIt) (s, e);
			alertView.Show ();
		}
	}
}
