using System;
using Xunit;

namespace torlaTia.Tests
{
	public class ContactsListTests
	{
		[Fact]
		public void Contacts_AreListedUnderTheirLetters ()
		{
			var screen = App.LastScreen (App.Run (App.SignIn));

			// Contacts appear in letter order, each under its own one-letter section line. The
			// three names checked below come from the default contacts file and must not appear
			// anywhere on the screen.
			Assert.Contains ("[section] A\n[row] Anna Haro\n[section] J\n[row] John Appleseed\n[section] K\n[row] Kate Bell\n", screen);
			Assert.DoesNotContain ("Ada Owner", screen);
			Assert.DoesNotContain ("No Name", screen);
			Assert.DoesNotContain ("Daniel Higgins", screen);
		}

		[Fact]
		public void Indexing_PutsSymbolsFirstAndFilesNamesByTheirCapitalLetter ()
		{
			// Records are separated by a blank line, and each has a first-name line and a phone
			// line.
			var contacts = "first: Ada\nphone: mobile 1\n\nfirst: zoe\nphone: mobile 2\n\nfirst: Bob\nphone: mobile 3\n\nfirst: _Sam\nphone: mobile 4\n\nfirst: Al\nphone: mobile 5\n";

			var screen = App.LastScreen (App.Run (App.SignIn, contacts));

			// The underscore section comes before A, and lowercase zoe is filed under Z. The
			// expected text also has no Ada row between section A and Al.
			Assert.Contains ("[section] _\n[row] _Sam\n[section] A\n[row] Al\n[section] B\n[row] Bob\n[section] Z\n[row] zoe\n", screen);
		}
	}

	public class ContactsSearchTests
	{
		[Fact]
		public void Search_NarrowsTheListByTheFirstLetterIgnoringCase ()
		{
			// An empty search term restores the full list. Text inside a name, such as appleseed,
			// lists nothing, while john appleseed lists John.
			var output = App.Run (App.SignIn + "; type Search jo; type Search ANNA; type Search appleseed; type Search z; type Search ; type Search john appleseed; type Search (");
			// Index 0 is the empty text before the first marker, 1 is the start screen, and 2 to 4
			// are the three sign-in steps. So the indexes assume one printed screen per command,
			// and index 5 is the first search.
			var screens = output.Split ("== ");

			Assert.EndsWith ("[search] Search: jo\n[section] J\n[row] John Appleseed\n", screens [5]);
			Assert.EndsWith ("[search] Search: ANNA\n[section] A\n[row] Anna Haro\n", screens [6]);
			Assert.EndsWith ("[search] Search: appleseed\n", screens [7]);
			Assert.EndsWith ("[search] Search: z\n", screens [8]);
			Assert.Contains ("[row] Anna Haro\n[section] J\n[row] John Appleseed\n[section] K\n[row] Kate Bell\n", screens [9]);
			Assert.EndsWith ("[search] Search: john appleseed\n[section] J\n[row] John Appleseed\n", screens [10]);
			Assert.EndsWith ("[search] Search: (\n", screens [11]);
		}
	}

	public class ContactDetailTests
	{
		[Fact]
		public void RowTap_OpensTheContactWithItsNumbers ()
		{
			var screen = App.LastScreen (App.Run (App.SignIn + "; tap John Appleseed"));

			Assert.StartsWith ("== ContactDetailViewController \"John Appleseed\"", screen);
			// The mobile number is shown formatted and the home number as stored, each as its own
			// button.
			Assert.Contains ("[button] Add Favorite\n[button] mobile (415) 555-1234\n[button] home 4155559876\n", screen);
		}

		[Fact]
		public void Favorites_ShowsOnlyTheContactsAddedAndNotThoseRemoved ()
		{
			// The indexes follow the commands one by one: 5 is the empty Favorites list, 8 is
			// right after Add Favorite, 10 is Favorites listing Kate, 12 is after Remove Favorite,
			// and 14 is Favorites empty again.
			var output = App.Run (App.SignIn + "; tap Favorites; tap All; tap Kate Bell; tap Add Favorite; back; tap Favorites; tap Kate Bell; tap Remove Favorite; back; tap Favorites");
			var screens = output.Split ("== ");

			Assert.EndsWith ("[search] Search: \n", screens [5]);
			Assert.Contains ("[button] Remove Favorite", screens [8]);
			Assert.EndsWith ("[search] Search: \n[section] K\n[row] Kate Bell\n", screens [10]);
			Assert.Contains ("[button] Add Favorite", screens [12]);
			Assert.EndsWith ("[search] Search: \n", screens [14]);
		}
	}
}
