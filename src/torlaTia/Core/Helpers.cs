/*
 * Shared rules: the web pages built from the server address, reloading the stored account, the
 * subscription and calling checks, and phone number formatting by the account's default country.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace torlaTia.Core
{
	public static class Helpers
	{
		public static string GetSignupURL (string _serverUrl)
		{
			return _serverUrl + "signup";
		}

		public static string GetForgotPasswordURL (string _serverUrl)
		{
			return _serverUrl + "forgot_password";
		}

		/// <summary>
		/// Reloads Request.account_model from the account stored on the device.
		/// </summary>
		public static void UpdateData ()
		{
			Request.account_model = LocalDataManager.Instance.LoadAccountModel ();
		}

		/// <summary>
		/// True only when the signed-in account holds a subscription, as the web API says.
		/// </summary>
		public static bool CheckSuccessfulSubscription ()
		{
			return Request.account_model != null && Request.account_model.has_subscription;
		}

		/// <summary>
		/// A number that is not a contact's can be called with a subscription, and only when it has
		/// a digit.
		/// </summary>
		public static bool CanCallNumber (string _number, bool _hasSubscription)
		{
			return _hasSubscription && !String.IsNullOrEmpty (_number) && Regex.IsMatch (_number, @"\d");
		}

		/// <summary>
		/// Fills the digits into the first format of the default country that holds them all, as
		/// far as they go: "5551234" in the United States gives "555-1234". Numbers with *, # or +,
		/// and numbers longer than every format, stay plain digits.
		/// </summary>
		public static string FormatPhoneNumber (string _number)
		{
			var digits = Regex.Replace (_number ?? "", @"[^\d*#+]", "");
			var account = Request.account_model;
			if (digits.Length == 0 || !Regex.IsMatch (digits, @"^\d+$") || account == null)
				return digits;

			var country = LocalDataManager.Instance.GetCountries ().FirstOrDefault (c => String.Equals (c.code, account.default_country_code, StringComparison.OrdinalIgnoreCase));
			var format = country == null ? null : country.formats.FirstOrDefault (f => f.Count (c => c == '#') >= digits.Length);
			if (format == null)
				return digits;

			var formatted = new StringBuilder ();
			var next = 0;
			foreach (var c in format.TakeWhile (c => next < digits.Length))
				formatted.Append (c == '#' ? digits [next++] : c);
			return formatted.ToString ();
		}
	}
}
