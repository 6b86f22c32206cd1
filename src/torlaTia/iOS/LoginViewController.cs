/*
 * Sign-in screen. It reads the email and password, sends them to the login API and, on a
 * successful response that carries a calling key, signs the voice endpoint in, stores the account
 * and moves on to the tab bar. The logo, create-account and forgot-password buttons open web pages
 * outside the app. The form animates in only when the view appears without animation.
 */
using System;
using SDWebImage;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using MonoTouch.CoreGraphics;
using MonoTouch.Foundation;
using MonoTouch.ObjCRuntime;
using MonoTouch.UIKit;
using torlaTia.Core;
using torlaTia.iOS.PlivoSharp;

namespace torlaTia.iOS
{
	[Register ("LoginViewController")]
	public class LoginViewController : BaseViewController
	{
		private AppDelegate appDelegate;

		private UIButton logoTypeButton { get; set; }
		private BaseScrollView scrollView { get; set; }
		private UIView inputBackgroundView { get; set; }
		private UIView inputHorizontalRuleView { get; set; }
		private UITextField emailTextField { get; set; }
		private UITextField passwordTextField { get; set; }
		private BaseButton signInButton { get; set; }
		private BaseButton createAccountButton { get; set; }
		private BaseButton forgotPasswordButton { get; set; }

		#region Overrides
		public override void ViewDidLoad ()
		{
			base.ViewDidLoad();

			// Set AppDelegate
			appDelegate = (AppDelegate)UIApplication.SharedApplication.Delegate;

			// Create the logo, the input panel with its two fields, and the three buttons
			logoTypeButton = new UIButton (new RectangleF (60f, 40f, 200f, 60f)) { AccessibilityLabel = "torlaTia" };
			logoTypeButton.SetImage (UIImage.FromBundle ("images/logo.png"), UIControlState.Normal);
			scrollView = new BaseScrollView (new RectangleF (0f, 110f, 320f, 370f));
			inputBackgroundView = new UIView (new RectangleF (20f, 0f, 280f, 89f));
			emailTextField = new UITextField (new RectangleF (10f, 0f, 260f, 44f)) { Placeholder = "Email" };
			inputHorizontalRuleView = new UIView (new RectangleF (0f, 44f, 280f, 1f));
			passwordTextField = new UITextField (new RectangleF (10f, 45f, 260f, 44f)) { Placeholder = "Password", SecureTextEntry = true };
			signInButton = new BaseButton (new RectangleF (20f, 100f, 280f, 44f), "Sign In");
			createAccountButton = new BaseButton (new RectangleF (20f, 150f, 280f, 44f), "Create Account");
			forgotPasswordButton = new BaseButton (new RectangleF (20f, 200f, 280f, 44f), "Forgot Password");

			inputBackgroundView.AddSubview (emailTextField);
			inputBackgroundView.AddSubview (inputHorizontalRuleView);
			inputBackgroundView.AddSubview (passwordTextField);
			foreach (var view in new UIView[] { inputBackgroundView, signInButton, createAccountButton, forgotPasswordButton })
				scrollView.AddSubview (view);
			scrollView.ContentSize = scrollView.CalculateContentSize ();
			this.View.AddSubview (logoTypeButton);
			this.View.AddSubview (scrollView);

			logoTypeButton.TouchUpInside += HandleClickLogoTypeButton;
			signInButton.TouchUpInside += HandleClickSignInButton;
			createAccountButton.TouchUpInside += HandleClickCreateAccountButton;
			forgotPasswordButton.TouchUpInside += HandleClickForgotPasswordButton;

			// Set background image
			var screenBound = UIScreen.MainScreen.Bounds;
			// Centers the background image on the screen and places it under the logo button, so
			// the form controls draw above it.
			var center = new System.Drawing.PointF ( screenBound.GetMidX(), screenBound.GetMidY() );
			BackgroundImageView backgroundImageView = new BackgroundImageView(center);
			this.View.InsertSubviewBelow(backgroundImageView, logoTypeButton);
		}

		public override void ViewDidAppear (bool animated)
		{
			base.ViewDidAppear (animated);

			// Runs the entrance animation only for a non-animated appearance, so a screen pushed
			// with animation shows the form without it.
			if (!animated) AnimateForm ();
		}
		#endregion

		private void SubmitSignInForm ()
		{
			// Hide keyboard
			View.EndEditing(true);

			// Run login
			var email = emailTextField.Text;
			var password = passwordTextField.Text;

			// Packs both fields into an anonymous object for Request.RunAPI. The callback hands
			// the model to HandleLoginResponse, which shows errors by default.
			var data = new { email, password };
			Request.RunAPI(Request.TYPE_LOGIN, data, model => HandleLoginResponse(model));
		}

		#region Event Handlers
		private void HandleClickLogoTypeButton (object sender, EventArgs e)
		{
			var url = new NSUrl("http://www.voice-app.example");
			UIApplication.SharedApplication.OpenUrl(url);
		}

		private void HandleClickSignInButton (object sender, EventArgs e)
		{
			SubmitSignInForm ();
		}

		/// <summary>
		/// Sign-up and password reset addresses come from Helpers, built from Request.SERVER_URL,
		/// and open outside the app.
		/// </summary>
		private void HandleClickCreateAccountButton (object sender, EventArgs e)
		{
			var url = new NSUrl(Helpers.GetSignupURL(Request.SERVER_URL));
			UIApplication.SharedApplication.OpenUrl(url);
		}

		private void HandleClickForgotPasswordButton (object sender, EventArgs e)
		{
			var url = new NSUrl(Helpers.GetForgotPasswordURL(Request.SERVER_URL));
			UIApplication.SharedApplication.OpenUrl(url);
		}
		#endregion

		#region Animations
		/// <summary>
		/// Staggers the entrance: the logo and create-account button fade in, while the input panel
		/// and forgot-password button use the drop-grow effect, each with its own pair of timing
		/// values.
		/// </summary>
		private void AnimateForm ()
		{
			AnimationHelpers.AnimateAndFadeInControl(logoTypeButton, 0.5f, 0.5f);
			AnimationHelpers.AnimateControlForDropGrow(inputBackgroundView, 1f, 1f);
			AnimationHelpers.AnimateAndFadeInControl(createAccountButton, 1f, 0.5f);
			AnimationHelpers.AnimateControlForDropGrow(forgotPasswordButton, 2f, 1f);
		}
		#endregion

		#region API Response Handlers
		/// <summary>
		/// A failed response shows its error title and text unless _showError is false. A success
		/// without a calling key keeps the user on this screen and shows an alert asking them to
		/// verify the account online.
		/// </summary>
		void HandleLoginResponse (APP_BaseModel _response, bool _showError = true)
		{
			if (_response.success) {
				// The cast assumes that a successful login response is an APP_AccountModel.
				APP_AccountModel model = (APP_AccountModel) _response;

				// On success the steps run in this order: the endpoint logs in with user_md5 and
				// the image cache's disk path, the account is saved, the tab bar controller is
				// appended to this navigation stack without animation and handed to AppDelegate,
				// and then the root navigation controller's bar is hidden.
				if (!String.IsNullOrEmpty(model.plivo_key)) {
					PlivoEndpoint.Instance.Login(false, model.user_md5, SDImageCache.SharedImageCache.DiskCachePath);
					LocalDataManager.Instance.SaveAccountModel(model);
					var mainViewControllers = this.NavigationController.ViewControllers;
					var tabBarController = new TabBarController();
					appDelegate.tabBarController = tabBarController;
					var vcs = new List<UIViewController>(mainViewControllers);
					vcs.Add(tabBarController);
					this.NavigationController.SetViewControllers(vcs.ToArray(), false);

					var rootNavigationController =  appDelegate.rootNavigationController;
					rootNavigationController.Hidden = true;
				} else {
					MyAlerts.ThrowAlert("1 Problem Found", "Please log into www.voice-app.example and verify your account.");
				}
			} else {
				if (_showError)
					MyAlerts.ThrowAlert(_response.error_title, _response.error);
			}
		}
		#endregion

		#region Clean Memory
		public override void ReleaseDesignerOutlets ()
		{
			base.ReleaseDesignerOutlets ();
		}
		#endregion
	}
}
