using System;
using Xunit;

namespace torlaTia.Tests
{
	public class KeypadTypingTests
	{
		[Fact]
		public void Keys_ShowTheFormattedNumberAndTheMatchedContact ()
		{
			var screen = App.LastScreen (App.Run (App.SignIn + "; tap Keypad; tap 5; tap 5; tap 5; tap 1; tap 2; tap 3; tap 4"));

			// John's mobile, shown on his detail screen as (415) 555-1234, ends in these seven
			// digits, so his button follows Delete.
			Assert.Contains ("[button] US\n[label] 555-1234\n[button] Delete\n[button] John Appleseed\n", screen);
		}

		[Fact]
		public void Delete_RemovesOneDigitAndEmptyDigitsReturnToAvailable ()
		{
			// After sign-in, index 5 is the keypad and each later index is one command. A press on
			// Delete at 10 empties all digits, while a tap removes one. The final 55512 loses
			// three digits and leaves 55.
			var output = App.Run (App.SignIn + "; tap Keypad; tap 2; tap 0; tap 9; tap Delete; press Delete; tap 7; tap Delete; tap 5; tap 5; tap 5; tap 1; tap 2; tap Delete; tap Delete; tap Delete");
			var screens = output.Split ("== ");

			Assert.Contains ("[label] 209\n", screens [8]);
			Assert.Contains ("[label] 20\n[button] Delete\n[button] Anna Haro\n", screens [9]);
			Assert.Contains ("[button] Available\n[button] Paste\n", screens [10]);
			Assert.Contains ("[label] 7\n", screens [11]);
			Assert.Contains ("[button] Available\n[button] Paste\n", screens [12]);
			Assert.Contains ("[label] 55\n", App.LastScreen (output));
		}

		[Fact]
		public void Paste_TakesThePasteboardAndTheContactButtonOpensTheContact ()
		{
			// Spaces in the pasteboard text are dropped, so the label reads (555) 222-0000.
			// Tapping the matched name opens an unknown-person screen that shows the bare digits.
			var output = App.Run (App.SignIn + "; tap Keypad; tap Paste; tap Anna Haro", _pasteboard: "555 222 0000");

			Assert.Contains ("[label] (555) 222-0000\n[button] Delete\n[button] Anna Haro\n", output);
			Assert.Contains ("== ABUnknownPersonViewController \"\"\n[bar] Cancel\n[label] Anna Haro\n[button] mobile 5552220000\n", App.LastScreen (output));
		}

		[Fact]
		public void UnknownNumber_OffersAddToContactsAndCannotBeCalledUnpaid ()
		{
			// With the default account, an unmatched number offers Add to Contacts and shows Call
			// disabled.
			var output = App.Run (App.SignIn + "; tap Keypad; tap 2; tap 0; tap 9; tap Add to Contacts");

			Assert.Contains ("[label] 209\n[button] Delete\n[button] Add to Contacts\n", output);
			Assert.Contains ("[button] Call (disabled)\n", output);
			Assert.StartsWith ("== ABNewPersonViewController", App.LastScreen (output));
		}
	}

	public class KeypadCountryTests
	{
		[Fact]
		public void ChoosingACountry_ChangesTheCodeAndTheFormat ()
		{
			// Tapping the country button lists countries with their rates. Picking France returns
			// to the keypad, and the same ten digits are grouped in pairs.
			var output = App.Run (App.SignIn + "; tap Keypad; tap Paste; tap US; tap France FR $0.02/min", _pasteboard: "5552220000");
			var screen = App.LastScreen (output);

			Assert.Contains ("[row] Canada CA $0.01/min\n[row] France FR $0.02/min\n", output);
			Assert.StartsWith ("== KeypadViewController", screen);
			Assert.Contains ("[button] FR\n[label] 55 52 22 00 00\n", screen);
		}
	}

	public class CallTests
	{
		[Fact]
		public void CallNow_DialsTheNumbersSipAddressFromKeypadAndContact ()
		{
			// The SIP address keeps only the digits. The keypad's 5551234 gets no country code,
			// while +1 (212) 555-0182 becomes 12125550182.
			var output = App.Run (App.SignIn + "; tap Keypad; tap 5; tap 5; tap 5; tap 1; tap 2; tap 3; tap 4; tap Call; tap Call Now; tap Contacts; tap Kate Bell; tap work +1 (212) 555-0182; tap work +1 (212) 555-0182; tap Call Now");

			Assert.Contains ("[alert]  | John Appleseed | Cancel | Call Now\ncall sip:5551234@voice-app.example\n", output);
			Assert.Contains ("[alert]  | Kate Bell | Cancel | Call Now\ncall sip:12125550182@voice-app.example\n", output);
		}

		[Fact]
		public void Call_BeforeTheEndpointLogsIn_ShowsCallFailed ()
		{
			var accounts = "[ { \"email\": \"ada@example.com\", \"password\": \"lovelace\", \"user_md5\": \"\", \"plivo_key\": \"key\", \"default_country_code\": \"us\", \"favorites\": [] } ]";

			var output = App.Run (App.SignIn + "; tap Keypad; tap 4; tap Call; tap Call Now", _accounts: accounts);

			Assert.DoesNotContain ("call sip:", output);
			Assert.Contains ("[alert] Call Failed |", App.LastScreen (output));
		}
	}
}
