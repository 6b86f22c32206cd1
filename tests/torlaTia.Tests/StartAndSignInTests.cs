/*
 * These tests start the app with no commands or with sign-in attempts. They check the sign-in
 * screen, the tab bar and endpoint login after success, and the alerts for a missing field, a
 * wrong password, an unverified account and an unreachable server. They also check the addresses
 * opened by the logo and the account links.
 */
using System;
using Xunit;

namespace torlaTia.Tests
{
	public class StartTests
	{
		[Fact]
		public void Start_ShowsSignInScreen ()
		{
			// An empty command string still sends quit, so only the start screen is printed.
			var screen = App.Run ("");

			Assert.StartsWith ("== LoginViewController", screen);
			Assert.Contains ("[field] Email: \n[field] Password: \n[button] Sign In\n[button] Create Account\n[button] Forgot Password", screen);
		}
	}

	public class SignInTests
	{
		[Fact]
		public void SignIn_ShowsTabBarAndLogsInTheEndpoint ()
		{
			var output = App.Run (App.SignIn);

			Assert.Contains ("login 5f2b8c1e9d0a4b7c", output);
			Assert.Contains ("[tab] Contacts *\n[tab] Keypad\n[tab] Account", App.LastScreen (output));
		}

		[Fact]
		public void SignIn_ShowsTheServersErrors ()
		{
			// Each Ok dismisses the previous alert before the next attempt. The first attempt has
			// both fields empty.
			var output = App.Run ("tap Sign In; tap Ok; type Email ada@example.com; type Password wrong; tap Sign In; tap Ok; type Email new@example.com; type Password unverified; tap Sign In");

			Assert.Contains ("[alert] 1 Problem Found | Please enter your email and password. | Ok", output);
			Assert.Contains ("[alert] Login Failed | The email or password is incorrect. | Ok", output);
			Assert.Contains ("[alert] 1 Problem Found | Please log into www.voice-app.example and verify your account. | Ok", App.LastScreen (output));
			Assert.DoesNotContain ("[tab]", output);
			// None of the three attempts may reach the tab bar or log the endpoint in.
			Assert.DoesNotContain ("login ", output);
		}

		[Fact]
		public void SignIn_WithTheServerDown_ShowsConnectionFailed ()
		{
			// No server listens at the given address in this case.
			var output = App.Run (App.SignIn, _serverDown: true);

			Assert.Contains ("[alert] Connection Failed |", App.LastScreen (output));
		}

		[Fact]
		public void LogoCreateAccountAndForgotPassword_OpenTheirAddresses ()
		{
			var output = App.Run ("tap torlaTia; tap Create Account; tap Forgot Password");

			Assert.Contains ("open http://www.voice-app.example\n", output);
			// The port changes with each run, so the two account links are matched with a pattern
			// on the local server address.
			Assert.Matches ("open http://127.0.0.1:\\d+/signup\n", output);
			Assert.Matches ("open http://127.0.0.1:\\d+/forgot_password\n", output);
		}
	}
}
