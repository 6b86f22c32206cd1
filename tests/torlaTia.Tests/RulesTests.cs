/*
 * These tests call the helpers directly rather than through the app. They set the shared static
 * account model before each check, because both the call rule and the number formatting read the
 * subscription flag and the country from it.
 */
using System;
using torlaTia.Core;
using Xunit;

namespace torlaTia.Tests
{
	/// <summary>
	/// The calling and formatting rules that the keypad rests on, in process.
	/// </summary>
	public class RulesTests
	{
		[Fact]
		public void CanCallNumber_NeedsASubscriptionAndADigit ()
		{
			// A new account model resets has_subscription, so this first check runs unpaid.
			Request.account_model = new APP_AccountModel { default_country_code = "us" };
			Assert.False (Helpers.CanCallNumber ("2095550100", Helpers.CheckSuccessfulSubscription ()));

			Request.account_model.has_subscription = true;
			Assert.True (Helpers.CanCallNumber ("2095550100", Helpers.CheckSuccessfulSubscription ()));
			// Even with a subscription, a number needs at least one digit: star, hash and the
			// empty string are refused.
			Assert.False (Helpers.CanCallNumber ("*#", Helpers.CheckSuccessfulSubscription ()));
			Assert.False (Helpers.CanCallNumber ("", Helpers.CheckSuccessfulSubscription ()));
		}

		[Fact]
		public void FormatPhoneNumber_FillsTheFirstFittingFormatOfTheDefaultCountry ()
		{
			Request.account_model = new APP_AccountModel { default_country_code = "GB" };
			// With GB, eight digits fill only part of the format, so the last group is left short.
			Assert.Equal ("0207 946 0", Helpers.FormatPhoneNumber ("02079460"));

			Request.account_model.default_country_code = "us";
			Assert.Equal ("1 (555) 222-0000", Helpers.FormatPhoneNumber ("15552220000"));
			// Twelve digits fit no US format and come back unchanged.
			Assert.Equal ("155522200001", Helpers.FormatPhoneNumber ("155522200001"));
			// The dash is removed while the leading star is kept.
			Assert.Equal ("*5551234", Helpers.FormatPhoneNumber ("*555-1234"));
		}
	}
}
