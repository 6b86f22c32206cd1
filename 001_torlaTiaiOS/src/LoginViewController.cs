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

			// Set background image
			var screenBound = UIScreen.MainScreen.Bounds;
			// Centers the background image on the screen and places it under the logo button, so
			// the form controls draw above it.
			var center = new System.Drawing.PointF ( (float)screenBound.GetMidX(), (float)screenBound.GetMidY() );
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
				// appended to this navigation stack without animation, and then the root
				// navigation controller pops to its root and is hidden.
				if (!String.IsNullOrEmpty(model.plivo_key)) {
					PlivoEndpoint.Instance.Login(false, model.user_md5, SDImageCache.SharedImageCache.DiskCachePath);
					LocalDataManager.Instance.SaveAccountModel(model);
					var mainViewControllers = this.NavigationController.ViewControllers;
					var tabBarController = new TabBarController();
					var vcs = new List<UIViewController>(mainViewControllers);
					vcs.Add(tabBarController);
					this.NavigationController.SetViewControllers(vcs.ToArray(), false);

					var rootNavigationController =  appDelegate.rootNavigationController;
					rootNavigationController.PopToRootViewControllerAnimated(true);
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
