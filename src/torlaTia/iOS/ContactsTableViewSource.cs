/*
 * Table data source for the contact list. IndexContactsList groups the contacts into a dictionary
 * keyed by the upper-cased first character of each display name, and builds a sorted array of
 * section keys with certain symbol keys moved to the front. FilterContactsList copies that index
 * into the filtered dictionary and, when there is search text, narrows it to matches inside the
 * bucket for the text's first character. Row selection reads the filtered dictionary through the
 * key array, so FilterContactsList must run after indexing and before any row is tapped. The
 * favorites list type shows only the contacts whose ids LocalDataManager holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MonoTouch.Foundation;
using MonoTouch.UIKit;
using Xamarin.Contacts;
using System.Text.RegularExpressions;
using SDWebImage;
using torlaTia.Core;

namespace torlaTia.iOS
{
	public class ContactsTableViewSource : UITableViewSource
	{
		private NSString	cellIdentifier = new NSString ("TableCell");

		public List<Xamarin.Contacts.Contact> contactsList;

		public string listType { get; set; }

		private Dictionary<string, List<Contact>> indexedContactsList { get; set; }

		private Dictionary<string, List<Contact>> filteredContactsList { get; set; }

		private string[] keys { get; set; }

		public ContactsTableViewSource (List<Contact> _contacts, string _listType)
		{
			this.contactsList = _contacts;
			IndexContactsList();
			listType = _listType;
		}

		#region Overrides
		public override void RowSelected (UITableView tableView, NSIndexPath indexPath)
		{
			int section = indexPath.Section;
			int row = indexPath.Row;
			// Section numbers index into keys, and row numbers index into the filtered list for
			// that key, so keys and filteredContactsList must describe the same sections.
			var contact = ContactsInSection(section)[row];
			var contactDetailViewController = new ContactDetailViewController(contact);

			// The detail screen is pushed on the root navigation controller, over the tab bar.
			var rootNavigationController = ((AppDelegate) UIApplication.SharedApplication.Delegate).rootNavigationController;
			rootNavigationController.PushViewController(contactDetailViewController, true);
		}

		public override int NumberOfSections (UITableView tableView)
		{
			return keys == null ? 0 : keys.Length;
		}

		public override int RowsInSection (UITableView tableview, int section)
		{
			return ContactsInSection(section).Count;
		}

		public override string TitleForHeader (UITableView tableView, int section)
		{
			return keys[section];
		}

		public override UITableViewCell GetCell (UITableView tableView, NSIndexPath indexPath)
		{
			var cell = tableView.DequeueReusableCell(cellIdentifier) ?? new UITableViewCell(UITableViewCellStyle.Default, cellIdentifier);
			cell.TextLabel.Text = ContactsInSection(indexPath.Section)[indexPath.Row].DisplayName;
			return cell;
		}
		#endregion

		/// <summary>
		/// The filtered contacts under the section's key, only the favorites for that list type.
		/// </summary>
		private List<Contact> ContactsInSection(int _section)
		{
			List<Contact> contacts;
			if (filteredContactsList == null || !filteredContactsList.TryGetValue(keys[_section], out contacts))
				return new List<Contact>();
			if (listType != "favorites")
				return contacts;
			var favorites = LocalDataManager.Instance.GetRecentContacts();
			return contacts.Where(c => favorites.Contains(c.Id)).ToList();
		}

		public void IndexContactsList()
		{
			// Create new clean list
			indexedContactsList = new Dictionary<string, List<Contact>>();

			#region LINQ query key index variables
			// Grouping happens in two levels, first by upper-cased first character and then by
			// full display name, so contacts that share a name are added to their letter's list
			// together. Every DisplayName must be at least one character long for Substring(0, 1).
			var contactsListIndexedByKeys =
				from c in contactsList
				group c by c.DisplayName.Substring(0, 1).ToUpper();

			// With no contacts the method returns before keys is assigned, so keys keeps its
			// earlier value, which is null on the first call.
			if (contactsListIndexedByKeys.Count() == 0)
				return;

			foreach (IGrouping<String, Contact> letterGroup in contactsListIndexedByKeys)
			{
				var contacts =
					from c in letterGroup
					group c by c.DisplayName;

				foreach (IGrouping<string, Contact> nameGroup in contacts)
				{
					indexedContactsList.AddRangeToDictionaryList(letterGroup.Key[0], nameGroup);
				}
			}

			// Set keys array from contact list key and sort it
			keys = indexedContactsList.Keys.ToArray();
			Array.Sort(keys);

			#region BootLeg Solution for numbers as opposed to letters on the key
			// The loop scans the copy and applies each move to it. Example: sorted keys
			// ["A", "B", "_"] find "_" at index 2, so MovePositionInArray is called on the copy
			// with 2 and 0.
			string[] updatedArray = (string[])keys.Clone();
			string[] symbolKeys = { ".", "#", "*", "_" };

			// For every character found, move its position in the array to top
			foreach (string symbol in symbolKeys)
			{
				for (int i = 0; i < updatedArray.Length; i++)
				{
					if (!symbol.Equals(updatedArray[i]))
						continue;

					updatedArray = Collections.MovePositionInArray(updatedArray, i, 0);
				}
			}

			// Assign manipulated array to keys
			keys = updatedArray;
			updatedArray = null;
			#endregion
			#endregion _contactsList indexing
		}

		/// <summary>
		/// First resets the filtered index to a copy of the full index, so a null or empty search
		/// shows every contact.
		/// </summary>
		public void FilterContactsList(string _searchText = null)
		{
			// Set filtered list to unfiltered list
			filteredContactsList = (Dictionary<string, List<Contact>>)indexedContactsList.Clone();

			// If search text wasn't set get out of function
			if (_searchText == null || _searchText.Length == 0) return;

			// Search for matches
			var searchTextKey = _searchText.Substring(0, 1).ToUpper();

			// Create regex conditions

			#region Conditions
			var firstLastBoundaryRegex =
				new Regex(@"\b" + Regex.Escape(_searchText), RegexOptions.IgnorePatternWhitespace | RegexOptions.IgnoreCase);
			var lastFirstBoundaryRegex =
				new Regex(@"\b" + Regex.Escape(_searchText), RegexOptions.IgnorePatternWhitespace | RegexOptions.IgnoreCase);

			// Each regex is tested against the search text itself, and the result chooses which
			// kind of predicate is built below.
			var canMatchFLBoundaryRegex = firstLastBoundaryRegex.IsMatch(_searchText);
			var canMatchLFBoundaryRegex = lastFirstBoundaryRegex.IsMatch(_searchText);

			Func<Contact, bool> predicate = null;

			if (contactsList.Any())
			{
				// When that test fails, only text made of letters alone can match. Its predicate
				// checks the last name and then the first name with case-sensitive Contains,
				// because canMatchFLBoundaryRegex is false inside this branch. Text made only of
				// digits, and mixed text, get predicates that match nothing.
				if (!canMatchFLBoundaryRegex)
				{
					if (Regex.IsMatch(_searchText, "^[a-zA-Z]+$"))
					{
						predicate = c =>
						{
							// Check for surname match
							if (!String.IsNullOrEmpty(c.LastName))
							if (canMatchFLBoundaryRegex ? firstLastBoundaryRegex.IsMatch(c.LastName) : c.LastName.Contains(_searchText))
								return true;

							// Check for firstname match
							if (!String.IsNullOrEmpty(c.FirstName))
							if (canMatchFLBoundaryRegex ? firstLastBoundaryRegex.IsMatch(c.FirstName) : c.FirstName.Contains(_searchText))
								return true;

							return false;
						};
					}
					else if (Regex.IsMatch(_searchText, "^[0-9]+$"))
					{
						predicate = c =>
						{
							return false;
						};
					}
					else
					{
						predicate = c =>
						{
							return false;
						};
					}
				}
				else
				{
					// When the test succeeds, the whole display name is matched against the regex
					// instead.
					predicate = c =>
					{
						// Check for fullname match
						if (canMatchFLBoundaryRegex ? firstLastBoundaryRegex.IsMatch(c.DisplayName) : c.DisplayName.Contains(_searchText))
							return true;

						return false;
					};
				}
			}

			// Only the bucket for the first character is searched. Example: "jo" looks only in
			// bucket "J", so a contact named Ann Jones, filed under "A", is not found even though
			// her last name matches, and a character that no name starts with finds nobody. The
			// matches are then re-indexed by the helper that fits the regex result.
			var searchResults = filteredContactsList.ContainsKey(searchTextKey) ? filteredContactsList[searchTextKey].Where(predicate).ToList() : new List<Contact>();
			filteredContactsList = canMatchFLBoundaryRegex ? searchResults.IndexContactsListByKeys(firstLastBoundaryRegex, "") : searchResults.IndexContactsListByKeysNoBoundaries(searchTextKey);
			#endregion Conditions
		}
	}
}
