/*
 * Stand-in for the iPhone's touch screen and main thread: prints the shown controller's views as
 * text lines and carries out the commands tap, type, press, activate and back.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using MonoTouch.Foundation;

namespace MonoTouch.UIKit
{
	/// The main thread's queue: work posted from any thread runs on the thread of UIApplication.Main.
	internal static class MainLoop
	{
		private static BlockingCollection<Action> queue = new BlockingCollection<Action> ();
		private static int mainThread;

		public static bool IsMainThread { get { return Environment.CurrentManagedThreadId == mainThread; } }

		public static void Reset ()
		{
			queue = new BlockingCollection<Action> ();
			mainThread = Environment.CurrentManagedThreadId;
		}

		public static void Post (Action _action) { queue.Add (_action); }

		public static bool RunNext (int _milliseconds)
		{
			Action action;
			if (!queue.TryTake (out action, _milliseconds))
				return false;
			action ();
			return true;
		}
	}

	internal static class Screen
	{
		private class Item
		{
			public string text;
			public Action tap;
			public Action press;
			public Action<string> type;
		}

		internal static List<UIAlertView> alerts = new List<UIAlertView> ();
		private static List<UIViewController> visible = new List<UIViewController> ();
		private static List<string> lines;
		private static List<Item> items;

		public static void Reset ()
		{
			alerts = new List<UIAlertView> ();
			visible = new List<UIViewController> ();
		}

		/// Runs the action, then what the main thread is given until nothing new comes for one
		/// second, telling controllers when they appear and disappear, then prints the screen.
		public static void Run (Action _action)
		{
			_action ();
			Sync ();
			while (MainLoop.RunNext (1000))
				Sync ();
			Render ();
			lines.ForEach (Console.WriteLine);
		}

		private static List<UIViewController> Chain ()
		{
			var chain = new List<UIViewController> ();
			var window = UIApplication.SharedApplication.KeyWindow;
			for (var c = window == null ? null : window.RootViewController; c != null;) {
				chain.Add (c);
				c.View.ToString ();
				if (c.PresentedViewController != null)
					c = c.PresentedViewController;
				else if (c is UINavigationController)
					c = ((UINavigationController)c).TopViewController;
				else if (c is UITabBarController)
					c = ((UITabBarController)c).SelectedViewController;
				else
					c = null;
			}
			return chain;
		}

		private static void Sync ()
		{
			for (var i = 0; i < 10; i++) {
				var chain = Chain ();
				if (chain.SequenceEqual (visible))
					return;
				var gone = visible.Where (c => !chain.Contains (c)).ToList ();
				var come = chain.Where (c => !visible.Contains (c)).ToList ();
				visible = chain;
				// The appearance callbacks always get false for animated and come only after the
				// change is made. UIKit passes the animated flag and calls ViewWillAppear before
				// the transition.
				foreach (var c in gone) { c.ViewWillDisappear (false); c.ViewDidDisappear (false); }
				foreach (var c in come) { c.ViewWillAppear (false); c.ViewDidAppear (false); }
			}
		}

		private static void Render ()
		{
			lines = new List<string> ();
			items = new List<Item> ();
			var chain = Chain ();
			var top = chain.Last ();
			lines.Add ("== " + top.GetType ().Name + " \"" + top.Title + "\"");
			var tabBar = chain.OfType<UITabBarController> ().LastOrDefault ();
			if (tabBar != null) {
				for (var i = 0; i < tabBar.ViewControllers.Length; i++) {
					var index = i;
					Add ("[tab] " + tabBar.ViewControllers [i].Title + (i == tabBar.SelectedIndex ? " *" : ""), tabBar.ViewControllers [i].Title, () => tabBar.SelectedIndex = index);
				}
			}
			var nav = chain.OfType<UINavigationController> ().LastOrDefault ();
			if (nav != null && !nav.NavigationBarHidden && chain.Contains (nav.TopViewController)) {
				var navItem = nav.TopViewController.NavigationItem;
				Bar ((navItem.LeftBarButtonItems ?? new UIBarButtonItem[0]).Concat (new [] { navItem.RightBarButtonItem }));
			}
			Walk (top.View);
			foreach (var alert in alerts) {
				lines.Add ("[alert] " + alert.Title + " | " + alert.Message + " | " + String.Join (" | ", alert.buttons));
				for (var i = 0; i < alert.buttons.Count; i++) {
					var index = i;
					var shown = alert;
					items.Insert (0, new Item { text = alert.buttons [i], tap = () => shown.Tap (index) });
				}
			}
		}

		private static void Add (string _line, string _text, Action _tap)
		{
			lines.Add (_line);
			items.Add (new Item { text = _text, tap = _tap });
		}

		private static void Bar (IEnumerable<UIBarButtonItem> _items)
		{
			var shown = _items.Where (b => b != null).ToList ();
			if (shown.Count == 0)
				return;
			lines.Add ("[bar] " + String.Join (" | ", shown.Select (b => b.Title)));
			shown.ForEach (b => items.Add (new Item { text = b.Title, tap = b.Tap }));
		}

		private static void Walk (UIView _view)
		{
			if (_view.Hidden)
				return;
			if (_view is UIButton) {
				var button = (UIButton)_view;
				var text = button.Title (UIControlState.Normal) ?? button.AccessibilityLabel;
				Add ("[button] " + text + (button.Enabled ? "" : " (disabled)") + (button.Selected ? " (selected)" : ""), text, button.Tap);
				items.Last ().press = () => button.gestureRecognizers.Where (g => g.Enabled).ToList ().ForEach (g => g.action ());
			} else if (_view is UILabel) {
				if (!String.IsNullOrEmpty (((UILabel)_view).Text))
					lines.Add ("[label] " + ((UILabel)_view).Text);
			} else if (_view is UITextField) {
				var field = (UITextField)_view;
				lines.Add ("[field] " + field.Placeholder + ": " + (field.SecureTextEntry && !String.IsNullOrEmpty (field.Text) ? "***" : field.Text));
				items.Add (new Item { text = field.Placeholder, type = field.Type });
			} else if (_view is UISearchBar) {
				var searchBar = (UISearchBar)_view;
				lines.Add ("[search] " + searchBar.Placeholder + ": " + searchBar.Text);
				items.Add (new Item { text = searchBar.Placeholder, type = searchBar.Type });
			} else if (_view is UIToolbar) {
				Bar (((UIToolbar)_view).Items ?? new UIBarButtonItem[0]);
			} else if (_view is UITableView && ((UITableView)_view).Source != null) {
				Table ((UITableView)_view);
			}
			foreach (var subview in _view.Subviews)
				Walk (subview);
		}

		private static void Table (UITableView _table)
		{
			var source = _table.Source;
			for (var section = 0; section < source.NumberOfSections (_table); section++) {
				var header = source.TitleForHeader (_table, section);
				var rows = source.RowsInSection (_table, section);
				if (header != null && rows > 0)
					lines.Add ("[section] " + header);
				for (var row = 0; row < rows; row++) {
					var indexPath = NSIndexPath.FromRowSection (row, section);
					var cell = source.GetCell (_table, indexPath);
					var text = !String.IsNullOrEmpty (cell.TextLabel.Text) ? cell.TextLabel.Text :
						String.Join (" ", cell.ContentView.Subviews.OfType<UILabel> ().Where (l => !l.Hidden && !String.IsNullOrEmpty (l.Text)).Select (l => l.Text));
					if (text.Length > 0)
						Add ("[row] " + text, text, () => source.RowSelected (_table, indexPath));
				}
			}
		}

		public static void Execute (string _line)
		{
			var space = _line.IndexOf (' ');
			var command = space < 0 ? _line : _line.Substring (0, space);
			var argument = space < 0 ? "" : _line.Substring (space + 1);
			var app = UIApplication.SharedApplication;
			Render ();
			Item item;
			switch (command) {
			case "tap":
			case "press":
				item = items.FirstOrDefault (i => i.text == argument && (command == "tap" ? i.tap : i.press) != null);
				if (item != null)
					(command == "tap" ? item.tap : item.press) ();
				else
					Console.WriteLine ("nothing shown as \"" + argument + "\"");
				break;
			case "type":
				item = items.FirstOrDefault (i => i.type != null && (argument == i.text || argument.StartsWith (i.text + " ")));
				if (item != null)
					item.type (argument.Substring (Math.Min (argument.Length, item.text.Length + 1)));
				else
					Console.WriteLine ("no field shown as \"" + argument + "\"");
				break;
			case "activate":
				// Sends only these two calls. On iOS, a return to the foreground also brings
				// WillEnterForeground, which this stub's UIApplicationDelegate does not have.
				app.Delegate.DidEnterBackground (app);
				app.Delegate.OnActivated (app);
				break;
			case "back":
				var nav = Chain ().OfType<UINavigationController> ().LastOrDefault ();
				if (nav != null) nav.PopViewControllerAnimated (true);
				break;
			default:
				Console.WriteLine ("commands: tap <text>, type <field> <text>, press <text>, activate, back, quit");
				break;
			}
		}
	}
}
