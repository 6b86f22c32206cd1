/*
 * Hands control to UIKit, which creates the delegate registered under the name AppDelegate and
 * runs the event loop until the app exits.
 */
using System;
using System.Linq;
using MonoTouch.Foundation;
using MonoTouch.UIKit;
using Xamarin.Contacts;
using torlaTia.iOS.PlivoSharp;

namespace torlaTia.iOS
{
	public class Application
	{
		// This is the main entry point of the application.
		static void Main (string[] args)
		{
			// if you want to use a different Application Delegate class from "AppDelegate"
			// you can specify it here.
			UIApplication.Main (args, null, "AppDelegate");
		}
	}
}
