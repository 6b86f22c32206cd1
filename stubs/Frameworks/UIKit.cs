/*
 * Stand-in for MonoTouch.UIKit (Xamarin.iOS classic): only the members torlaTia calls, kept in
 * memory as UIKit keeps them (view tree, navigation stacks, tab selection, presented controllers,
 * alerts, control events). Nothing is drawn; Screen.cs prints the app as text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using MonoTouch.CoreGraphics;
using MonoTouch.Foundation;

namespace MonoTouch.UIKit
{
	public enum UIControlState { Normal = 0, Highlighted = 1, Disabled = 2, Selected = 4 }
	public enum UIBarMetrics { Default }
	public enum UIBarButtonSystemItem { Done, Cancel }
	public enum UIBarButtonItemStyle { Plain, Bordered, Done }
	public enum UITableViewCellStyle { Default, Value1, Subtitle }
	public enum UITextAlignment { Left, Center, Right }
	public enum UIViewAnimationOptions { CurveEaseInOut = 0, CurveEaseOut = 2 << 16 }

	public class UIResponder : NSObject
	{
		public virtual bool ResignFirstResponder () { return true; }
	}

	#region Views
	public class UIView : UIResponder
	{
		private List<UIView> subviews = new List<UIView> ();
		internal List<UIGestureRecognizer> gestureRecognizers = new List<UIGestureRecognizer> ();

		public UIView () { }
		public UIView (RectangleF _frame) { Frame = _frame; }

		public RectangleF Frame { get; set; }
		public RectangleF Bounds { get { return new RectangleF (PointF.Empty, Frame.Size); } }
		public PointF Center {
			get { return new PointF (Frame.X + Frame.Width / 2f, Frame.Y + Frame.Height / 2f); }
			set { Frame = new RectangleF (value.X - Frame.Width / 2f, value.Y - Frame.Height / 2f, Frame.Width, Frame.Height); }
		}
		public bool Hidden { get; set; }
		public float Alpha { get; set; } = 1f;
		public int Tag { get; set; }
		public UIColor BackgroundColor { get; set; }
		public string AccessibilityLabel { get; set; }
		public UIView Superview { get; private set; }
		public UIView[] Subviews { get { return subviews.ToArray (); } }

		public void AddSubview (UIView _view)
		{
			InsertSubview (_view, subviews.Count);
		}

		public void InsertSubviewBelow (UIView _view, UIView _sibling)
		{
			InsertSubview (_view, Math.Max (0, subviews.IndexOf (_sibling)));
		}

		private void InsertSubview (UIView _view, int _index)
		{
			_view.RemoveFromSuperview ();
			_view.Superview = this;
			subviews.Insert (Math.Min (_index, subviews.Count), _view);
		}

		public void RemoveFromSuperview ()
		{
			if (Superview != null)
				Superview.subviews.Remove (this);
			Superview = null;
		}

		public UIView ViewWithTag (int _tag)
		{
			if (Tag == _tag)
				return this;
			return subviews.Select (v => v.ViewWithTag (_tag)).FirstOrDefault (v => v != null);
		}

		public bool EndEditing (bool _force) { return true; }

		public void AddGestureRecognizer (UIGestureRecognizer _recognizer)
		{
			gestureRecognizers.Add (_recognizer);
		}

		/// The changes apply at once; the completion runs afterwards on the main thread.
		public static void Animate (double _duration, double _delay, UIViewAnimationOptions _options, NSAction _animation, NSAction _completion)
		{
			_animation ();
			if (_completion != null)
				MainLoop.Post (() => _completion ());
		}

		public static void Animate (double _duration, NSAction _animation, NSAction _completion)
		{
			Animate (_duration, 0, UIViewAnimationOptions.CurveEaseInOut, _animation, _completion);
		}
	}

	public class UIWindow : UIView
	{
		public UIWindow (RectangleF _frame) : base (_frame) { }
		public UIViewController RootViewController { get; set; }
		public void MakeKeyAndVisible () { UIApplication.SharedApplication.KeyWindow = this; }
	}

	public class UILabel : UIView
	{
		public UILabel () { }
		public UILabel (RectangleF _frame) : base (_frame) { }
		public string Text { get; set; }
		public UIColor TextColor { get; set; }
		public UIFont Font { get; set; }
		public UITextAlignment TextAlignment { get; set; }
		public bool Enabled { get; set; } = true;
	}

	public class UIImageView : UIView
	{
		public UIImageView () { }
		public UIImageView (RectangleF _frame) : base (_frame) { }
		public UIImage Image { get; set; }
	}

	public class UIScrollView : UIView
	{
		public UIScrollView (RectangleF _frame) : base (_frame) { }
		public SizeF ContentSize { get; set; }
	}

	public class UIToolbar : UIView
	{
		public UIToolbar (RectangleF _frame) : base (_frame) { }
		public UIBarButtonItem[] Items { get; set; }
	}

	public class UINavigationBar : UIView
	{
		public bool Translucent { get; set; }
		public void SetBackgroundImage (UIImage _image, UIBarMetrics _metrics) { }
	}

	public class UISearchBar : UIView
	{
		public UISearchBar (RectangleF _frame) : base (_frame) { }
		public string Text { get; set; }
		public string Placeholder { get; set; }
		public event EventHandler<UISearchBarTextChangedEventArgs> TextChanged;
		public event EventHandler SearchButtonClicked;

		internal void Type (string _text)
		{
			Text = _text;
			if (TextChanged != null) TextChanged (this, new UISearchBarTextChangedEventArgs (_text));
		}
	}

	public class UISearchBarTextChangedEventArgs : EventArgs
	{
		public UISearchBarTextChangedEventArgs (string _searchText) { SearchText = _searchText; }
		public string SearchText { get; private set; }
	}
	#endregion

	#region Controls
	public class UIControl : UIView
	{
		public UIControl () { }
		public UIControl (RectangleF _frame) : base (_frame) { }
		public bool Enabled { get; set; } = true;
		public bool Selected { get; set; }
		public event EventHandler TouchUpInside;
		public event EventHandler ValueChanged;

		internal void Tap ()
		{
			if (Enabled && TouchUpInside != null) TouchUpInside (this, EventArgs.Empty);
		}
	}

	public class UIButton : UIControl
	{
		private Dictionary<UIControlState, string> titles = new Dictionary<UIControlState, string> ();
		private Dictionary<UIControlState, UIImage> images = new Dictionary<UIControlState, UIImage> ();

		public UIButton () { }
		public UIButton (RectangleF _frame) : base (_frame) { }

		public void SetTitle (string _title, UIControlState _state) { titles [_state] = _title; }

		/// A state without its own title shows the normal one, as in UIKit.
		public string Title (UIControlState _state)
		{
			string title;
			return titles.TryGetValue (_state, out title) ? title : (titles.TryGetValue (UIControlState.Normal, out title) ? title : null);
		}

		public void SetImage (UIImage _image, UIControlState _state) { images [_state] = _image; }
		/// <summary>
		/// The image is dropped, so the button keeps no background image as a UIButton would.
		/// </summary>
		public void SetBackgroundImage (UIImage _image, UIControlState _state) { }
	}

	public class UITextField : UIControl
	{
		public UITextField (RectangleF _frame) : base (_frame) { }
		public string Text { get; set; } = "";
		public string Placeholder { get; set; }
		public bool SecureTextEntry { get; set; }
		public event EventHandler EditingChanged;

		internal void Type (string _text)
		{
			Text = _text;
			if (EditingChanged != null) EditingChanged (this, EventArgs.Empty);
		}
	}

	public class UIRefreshControl : UIControl { }

	public class UIGestureRecognizer : NSObject
	{
		internal NSAction action;
		public bool Enabled { get; set; } = true;
	}

	public class UILongPressGestureRecognizer : UIGestureRecognizer
	{
		public UILongPressGestureRecognizer (NSAction _action) { action = _action; }
	}

	public class UIBarButtonItem : NSObject
	{
		public string Title { get; set; }
		public event EventHandler Clicked;

		public UIBarButtonItem (UIBarButtonSystemItem _item, EventHandler _handler)
		{
			Title = _item.ToString ();
			Clicked += _handler;
		}

		public UIBarButtonItem (string _title, UIBarButtonItemStyle _style, EventHandler _handler)
		{
			Title = _title;
			Clicked += _handler;
		}

		internal void Tap ()
		{
			if (Clicked != null) Clicked (this, EventArgs.Empty);
		}
	}

	public class UIButtonEventArgs : EventArgs
	{
		public UIButtonEventArgs (int _buttonIndex) { ButtonIndex = _buttonIndex; }
		public int ButtonIndex { get; private set; }
	}

	public class UIAlertViewDelegate : NSObject { }

	/// Shown alerts and action sheets stay open until one of their buttons is tapped.
	public class UIAlertView : UIView
	{
		internal List<string> buttons = new List<string> ();

		public UIAlertView () { CancelButtonIndex = -1; }

		public UIAlertView (string _title, string _message, UIAlertViewDelegate _delegate, string _cancelTitle, params string[] _otherButtons) : this ()
		{
			Title = _title;
			Message = _message;
			if (_cancelTitle != null)
				CancelButtonIndex = AddButton (_cancelTitle);
			foreach (var button in _otherButtons ?? new string[0])
				AddButton (button);
		}

		public string Title { get; set; }
		public string Message { get; set; }
		public int CancelButtonIndex { get; set; }
		public int FirstOtherButtonIndex {
			get { return Enumerable.Range (0, buttons.Count).Where (i => i != CancelButtonIndex).DefaultIfEmpty (-1).First (); }
		}
		public event EventHandler<UIButtonEventArgs> Clicked;
		public event EventHandler<UIButtonEventArgs> Dismissed;

		public int AddButton (string _title)
		{
			buttons.Add (_title);
			return buttons.Count - 1;
		}

		public void Show () { Screen.alerts.Add (this); }
		public void DismissWithClickedButtonIndex (int _index, bool _animated) { Screen.alerts.Remove (this); }

		internal void Tap (int _index)
		{
			Screen.alerts.Remove (this);
			if (Clicked != null) Clicked (this, new UIButtonEventArgs (_index));
			if (Dismissed != null) Dismissed (this, new UIButtonEventArgs (_index));
		}
	}

	/// Kept by the same stand-in as the alert view.
	public class UIActionSheet : UIAlertView
	{
		public void ShowInView (UIView _view) { Show (); }
	}
	#endregion

	#region Tables
	public class UITableView : UIScrollView
	{
		public UITableView (RectangleF _frame) : base (_frame) { }
		public UITableViewSource Source { get; set; }
		/// <summary>
		/// Does nothing here. Screen asks the source again on every print, while UIKit reloads the
		/// rows only when this is called.
		/// </summary>
		public void ReloadData () { }
		/// <summary>
		/// Always null, unlike UIKit, which hands back a queued cell when one exists. So every
		/// GetCell in this stub makes a new cell.
		/// </summary>
		public UITableViewCell DequeueReusableCell (NSString _identifier) { return null; }
	}

	public abstract class UITableViewSource : NSObject
	{
		public virtual int NumberOfSections (UITableView tableView) { return 1; }
		public abstract int RowsInSection (UITableView tableview, int section);
		public abstract UITableViewCell GetCell (UITableView tableView, NSIndexPath indexPath);
		public virtual string TitleForHeader (UITableView tableView, int section) { return null; }
		public virtual void RowSelected (UITableView tableView, NSIndexPath indexPath) { }
	}

	public class UITableViewCell : UIView
	{
		/// <summary>
		/// The style and reuse identifier are ignored, and only TextLabel is made. UIKit also gives
		/// Value1 and Subtitle cells a DetailTextLabel.
		/// </summary>
		public UITableViewCell (UITableViewCellStyle _style, NSString _reuseIdentifier)
		{
			AddSubview (ContentView);
			ContentView.AddSubview (TextLabel);
		}
		public UILabel TextLabel { get; } = new UILabel ();
		public UIView ContentView { get; } = new UIView ();
	}
	#endregion

	#region Controllers
	public class UINavigationItem : NSObject
	{
		public UIBarButtonItem[] LeftBarButtonItems { get; set; }
		public UIBarButtonItem LeftBarButtonItem {
			get { return LeftBarButtonItems == null ? null : LeftBarButtonItems.FirstOrDefault (); }
			set { LeftBarButtonItems = value == null ? null : new [] { value }; }
		}
		public UIBarButtonItem RightBarButtonItem { get; set; }
		public UIBarButtonItem BackBarButtonItem { get; set; }
	}

	public class UITabBarItem : NSObject
	{
		public UIImage Image { get; set; }
		public UIImage SelectedImage { get; set; }
	}

	public class UIViewController : UIResponder
	{
		private UIView view;

		/// The view is made, and ViewDidLoad runs, the first time it is asked for.
		public UIView View {
			get {
				if (view == null) {
					view = new UIView (UIScreen.MainScreen.Bounds);
					ViewDidLoad ();
				}
				return view;
			}
		}

		public string Title { get; set; }
		public UINavigationItem NavigationItem { get; } = new UINavigationItem ();
		public UITabBarItem TabBarItem { get; set; } = new UITabBarItem ();
		public UIViewController ParentViewController { get; internal set; }
		public UIViewController PresentedViewController { get; internal set; }
		public UIViewController PresentingViewController { get; internal set; }

		public UINavigationController NavigationController {
			get {
				for (var c = ParentViewController; c != null; c = c.ParentViewController)
					if (c is UINavigationController) return (UINavigationController)c;
				return null;
			}
		}

		public virtual void ViewDidLoad () { }
		public virtual void ViewWillAppear (bool animated) { }
		public virtual void ViewDidAppear (bool animated) { }
		public virtual void ViewWillDisappear (bool animated) { }
		public virtual void ViewDidDisappear (bool animated) { }

		/// <summary>
		/// The controller goes on top of whatever is already presented, and the completion runs at
		/// once. UIKit refuses to present from a controller that is already presenting, and it
		/// calls the completion after the transition.
		/// </summary>
		public void PresentViewController (UIViewController _controller, bool _animated, NSAction _completion)
		{
			var host = this;
			while (host.PresentedViewController != null)
				host = host.PresentedViewController;
			host.PresentedViewController = _controller;
			_controller.PresentingViewController = host;
			if (_completion != null) _completion ();
		}

		/// Dismisses what this controller presented or, when it presented nothing, the
		/// presentation that holds it.
		public void DismissViewController (bool _animated, NSAction _completion)
		{
			var presenter = PresentedViewController != null ? this : null;
			for (var c = this; presenter == null && c != null; c = c.ParentViewController)
				presenter = c.PresentingViewController;
			if (presenter != null) {
				presenter.PresentedViewController.PresentingViewController = null;
				presenter.PresentedViewController = null;
			}
			// The completion runs at once, before any appearance callbacks, while UIKit calls it
			// once the dismissal has finished.
			if (_completion != null) _completion ();
		}
	}

	public class UINavigationController : UIViewController
	{
		private List<UIViewController> stack = new List<UIViewController> ();

		public UINavigationController () { }
		public UINavigationController (UIViewController _rootViewController) { PushViewController (_rootViewController, false); }

		public UINavigationBar NavigationBar { get; } = new UINavigationBar ();
		public bool NavigationBarHidden { get; set; }
		public UIViewController[] ViewControllers { get { return stack.ToArray (); } }
		public UIViewController TopViewController { get { return stack.LastOrDefault (); } }
		public UIViewController VisibleViewController { get { return PresentedViewController ?? TopViewController; } }

		public void SetNavigationBarHidden (bool _hidden, bool _animated) { NavigationBarHidden = _hidden; }

		public void SetViewControllers (UIViewController[] _controllers, bool _animated)
		{
			stack.ForEach (c => c.ParentViewController = null);
			stack = new List<UIViewController> ();
			foreach (var controller in _controllers)
				PushViewController (controller, false);
		}

		/// <summary>
		/// Adds the controller even if it is already on the stack, while UIKit throws when the same
		/// instance is pushed twice.
		/// </summary>
		public void PushViewController (UIViewController _controller, bool _animated)
		{
			_controller.ParentViewController = this;
			stack.Add (_controller);
		}

		public UIViewController PopViewControllerAnimated (bool _animated)
		{
			if (stack.Count < 2)
				return null;
			var top = TopViewController;
			stack.Remove (top);
			top.ParentViewController = null;
			return top;
		}

		public UIViewController[] PopToRootViewControllerAnimated (bool _animated)
		{
			var popped = new List<UIViewController> ();
			while (stack.Count > 1)
				popped.Add (PopViewControllerAnimated (_animated));
			return popped.ToArray ();
		}
	}

	public class UITabBarController : UIViewController
	{
		private UIViewController[] viewControllers;

		public UITabBarController (string _nibName, NSBundle _bundle) { }

		public UIViewController[] ViewControllers {
			get { return viewControllers; }
			set {
				viewControllers = value;
				foreach (var controller in value)
					controller.ParentViewController = this;
			}
		}

		public int SelectedIndex { get; set; }

		public UIViewController SelectedViewController {
			get { return viewControllers != null && SelectedIndex < viewControllers.Length ? viewControllers [SelectedIndex] : null; }
		}
	}
	#endregion

	#region Application
	public class UIScreen : NSObject
	{
		public static UIScreen MainScreen { get; } = new UIScreen ();
		/// <summary>
		/// Always 320 by 480 points, whatever screen size UIKit would report for the device.
		/// </summary>
		public RectangleF Bounds { get { return new RectangleF (0, 0, 320, 480); } }
	}

	public class UILocalNotification : NSObject { }

	public class UIApplicationDelegate : NSObject
	{
		public virtual bool FinishedLaunching (UIApplication application, NSDictionary launchOptions) { return true; }
		public virtual void OnActivated (UIApplication application) { }
		public virtual void DidEnterBackground (UIApplication application) { }
		public virtual void ReceiveMemoryWarning (UIApplication application) { }
		public virtual void WillTerminate (UIApplication application) { }
		public virtual void ReceivedLocalNotification (UIApplication application, UILocalNotification notification) { }
	}

	public class UIApplication : UIResponder
	{
		public static UIApplication SharedApplication { get; private set; }
		public UIApplicationDelegate Delegate { get; private set; }
		public UIWindow KeyWindow { get; internal set; }

		/// Prints the address it would hand to the system.
		public bool OpenUrl (NSUrl _url)
		{
			Console.WriteLine ("open " + _url);
			return true;
		}

		/// Creates the delegate registered under _delegateClassName, launches and activates the
		/// app, then runs the text screen on standard input until it ends or says quit.
		public static void Main (string[] _args, string _principalClassName, string _delegateClassName)
		{
			MainLoop.Reset ();
			Screen.Reset ();
			NSNotificationCenter.DefaultCenter = new NSNotificationCenter ();
			var delegateType = AppDomain.CurrentDomain.GetAssemblies ()
				.SelectMany (a => a.GetTypes ())
				.First (t => typeof (UIApplicationDelegate).IsAssignableFrom (t) && t.GetCustomAttributes (typeof (RegisterAttribute), false).Cast<RegisterAttribute> ().Any (r => r.Name == _delegateClassName));
			SharedApplication = new UIApplication ();
			SharedApplication.Delegate = (UIApplicationDelegate)Activator.CreateInstance (delegateType);
			Screen.Run (() => {
				SharedApplication.Delegate.FinishedLaunching (SharedApplication, new NSDictionary ());
				SharedApplication.Delegate.OnActivated (SharedApplication);
			});
			// Returns once input ends or a line says quit, while UIApplication.Main on a device
			// never returns.
			string line;
			while ((line = Console.In.ReadLine ()) != null && line.Trim () != "quit")
				Screen.Run (() => Screen.Execute (line.Trim ()));
		}
	}

	public class UIPasteboard : NSObject
	{
		public static UIPasteboard General { get; } = new UIPasteboard ();

		/// The pasteboard's text is the file pasteboard.txt in the device folder, or null.
		public string String {
			get {
				var path = Path.Combine (DeviceStorage.Folder, "pasteboard.txt");
				return File.Exists (path) ? File.ReadAllText (path).Trim () : null;
			}
		}
	}
	#endregion

	#region Drawing
	public class UIColor : NSObject
	{
		/// <summary>
		/// The components are dropped, so this stub cannot tell one color from another.
		/// </summary>
		public UIColor (float _red, float _green, float _blue, float _alpha) { }
		public static UIColor Red { get; } = new UIColor (1, 0, 0, 1);
		public static UIColor White { get; } = new UIColor (1, 1, 1, 1);
		public static UIColor Clear { get; } = new UIColor (0, 0, 0, 0);
		public void SetFill () { }
	}

	public class UIFont : NSObject
	{
		public static UIFont FromName (string _name, float _size) { return new UIFont (); }
	}

	public class UIImage : NSObject
	{
		internal UIImage (SizeF _size) { Size = _size; }

		public SizeF Size { get; private set; }
		public float CurrentScale { get { return 1f; } }

		/// Reads an image of the app bundle, or returns null when the bundle has none of that
		/// name. The size is read from a PNG's header.
		public static UIImage FromBundle (string _name)
		{
			// The name must match a file exactly. UIKit also adds .png to a name without an
			// extension and prefers @2x files on Retina screens.
			var path = Path.Combine (AppContext.BaseDirectory, _name);
			if (!File.Exists (path))
				return null;
			var bytes = File.ReadAllBytes (path);
			Func<int, int> read = i => (bytes [i] << 24) | (bytes [i + 1] << 16) | (bytes [i + 2] << 8) | bytes [i + 3];
			return new UIImage (bytes.Length >= 24 ? new SizeF (read (16), read (20)) : SizeF.Empty);
		}

		public void Draw (RectangleF _rect) { }
		public void Draw (RectangleF _rect, CGBlendMode _blendMode, float _alpha) { }
	}

	public static class UIGraphics
	{
		private static SizeF contextSize;

		public static void BeginImageContextWithOptions (SizeF _size, bool _opaque, float _scale) { contextSize = _size; }
		public static void BeginImageContext (SizeF _size) { contextSize = _size; }
		/// <summary>
		/// Gives a blank image of the context's size, since nothing drawn into the context is kept.
		/// </summary>
		public static UIImage GetImageFromCurrentImageContext () { return new UIImage (contextSize); }
		public static void EndImageContext () { }
		public static void RectFill (RectangleF _rect) { }
	}
	#endregion
}
