/*
 * Contacts tab. It loads device contacts from the address book in a task continuation, stores the
 * filtered list on AppDelegate and then reloads the table on the main thread. The tab buttons
 * switch the table source between the all and favorites lists, and search text is passed to the
 * source's filter. A lock flag, cleared by a short timer, drops list loads that arrive in quick
 * succession.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using MonoTouch.CoreFoundation;
using MonoTouch.Foundation;
using MonoTouch.UIKit;
using Xamarin.Contacts;

namespace torlaTia.iOS
{
	[Register ("ContactsViewController")]
	public class ContactsViewController : BaseViewController
	{
		private AppDelegate appDelegate;
		private NSObject MYContactsDidUpdate;
		private NSObject MYFavoritesDidUpdate;
		/// <summary>
		/// True while a list load is in effect; a timer clears it about 650 ms after LoadContacts
		/// sets it.
		/// </summary>
		private bool locker;

		private UIView headerTabBar { get; set; }
		private UIButton favoritesTabButton { get; set; }
		private UIButton allContactsTabButton { get; set; }
		private UISearchBar searchBar { get; set; }
		private BaseTableView tableView { get; set; }
		private UIRefreshControl refreshControl { get; set; }
		private LoadingTableView loadingTableView { get; set; }

		#region Overrides
		public override void ViewDidLoad ()
		{
			base.ViewDidLoad();

			using (var pool = new NSAutoreleasePool()) {
				// Set appDelegate
				appDelegate = ((AppDelegate)UIApplication.SharedApplication.Delegate);

				// Create the header tabs, the search bar, the table and the loading view over it
				headerTabBar = new UIView (new RectangleF (0f, 0f, 320f, 44f));
				allContactsTabButton = new UIButton (new RectangleF (0f, 0f, 160f, 44f));
				allContactsTabButton.SetTitle ("All", UIControlState.Normal);
				favoritesTabButton = new UIButton (new RectangleF (160f, 0f, 160f, 44f));
				favoritesTabButton.SetTitle ("Favorites", UIControlState.Normal);
				headerTabBar.AddSubview (allContactsTabButton);
				headerTabBar.AddSubview (favoritesTabButton);
				searchBar = new UISearchBar (new RectangleF (0f, 44f, 320f, 44f)) { Placeholder = "Search" };
				tableView = new BaseTableView (new RectangleF (0f, 88f, 320f, View.Frame.Height - 88f)) { contactsTableViewSource = new ContactsTableViewSource (appDelegate.contacts, "all") };
				refreshControl = new UIRefreshControl ();
				refreshControl.ValueChanged += ReloadTableEventHandler;
				tableView.AddSubview (refreshControl);
				loadingTableView = new LoadingTableView (tableView.Frame);
				foreach (var view in new UIView[] { headerTabBar, searchBar, tableView, loadingTableView })
					View.AddSubview (view);

				// Initialize UI elements
				searchBar.TextChanged += HandleSearchTextChanged;
				searchBar.SearchButtonClicked += HandleSearchButtonClicked;
				
				allContactsTabButton.SetBackgroundColor (MyColors.TealDark, UIControlState.Selected);
				allContactsTabButton.TouchUpInside += HandleClickAllContactsTabButton;
				
				favoritesTabButton.SetBackgroundColor (MyColors.TealDark, UIControlState.Selected);
				favoritesTabButton.TouchUpInside += HandleClickFavoritesTabButton;
			}
		}

		/// <summary>
		/// The contacts load each time the tab appears.
		/// </summary>
		public override void ViewWillAppear (bool animated)
		{
			base.ViewWillAppear (animated);
			UpdateContacts ();
		}

		public override void ViewWillDisappear (bool animated)
		{
		}
		#endregion
		#region User Functions
		/// <summary>
		/// Reloads the contacts before the base refresh. AppDelegate calls this on the selected tab
		/// when the app becomes active again.
		/// </summary>
		public override void UpdateViewController ()
		{
			UpdateContacts();
			base.UpdateViewController();
		}

		private void HandleSearchTextChanged (object sender, UISearchBarTextChangedEventArgs e)
		{
			// Each keystroke filters again, and an empty text restores the full index.
			tableView.contactsTableViewSource.FilterContactsList(e.SearchText);
		}

		private void HandleSearchButtonClicked (object sender, EventArgs e)
		{
			searchBar.ResignFirstResponder();
		}

		private void HandleClickAllContactsTabButton (object sender, EventArgs e)
		{
			LoadContacts("all");
		}

		private void HandleClickFavoritesTabButton (object sender, EventArgs e)
		{
			LoadContacts("favorites");
		}

		private void ReloadTableEventHandler(object sender, EventArgs e)
		{
			UpdateContacts();
		}

		/// <summary>
		/// Example: tapping the favorites tab twice within 650 ms reloads only once. The second
		/// call returns at the guard without changing the buttons.
		/// </summary>
		private void LoadContacts(string _listType = "all")
		{
			// If locker, return, else lock
			if (locker) 
				return;
			locker = true;

			// Set toggle tab buttons
			allContactsTabButton.Selected = (_listType == "all");
			favoritesTabButton.Selected = (_listType == "favorites");
			
			// Dispose of loading table if its there
			if (loadingTableView != null)
			{
				loadingTableView.RemoveFromSuperview();
				loadingTableView = null;
			}
			
			// Set table data and reload table
			if (tableView != null)
			{
				// The source keeps its contacts; only the list type changes before the reload.
				tableView.contactsTableViewSource.listType = _listType;
				tableView.ReloadData();
			}
			
			// Set timer to unlock table
			System.Timers.Timer timer = new System.Timers.Timer();
			timer.Interval = 650;
			timer.Enabled = true;
			// Disabling the timer inside its own handler makes it fire only once.
			timer.Elapsed += (sender, e) => { timer.Enabled = false; locker = false; };
		}

		/// <summary>
		/// The filtering runs inside the permission task's continuation, which is not guaranteed to
		/// run on the main thread, so the table reload is sent back with InvokeOnMainThread.
		/// </summary>
		private void UpdateContacts()
		{
			// Get Addressbook
			var book = new AddressBook();

			// Load contacts
			book.RequestPermission().ContinueWith(t =>
			                                                   {
				// A denied or failed permission request leaves both appDelegate.contacts and the
				// table unchanged.
				if (t.Status != TaskStatus.RanToCompletion || !t.Result)
				{
					return;
				}

				var contactsList = new List<Contact> { };

				// i = 0 is my contacts card, i = 1 is all the other contacts, i = 2 is the same names as i = 0
				for (var i = 1; i < book.Count(); i++)
				{
					var contact = book.ElementAt(i);

					// Skips placeholder entries named "No Name", entries with no phone collection
					// and, on iOS 6, an entry named "device owner" that has no addresses.
					if (contact.DisplayName == "No Name")
						continue;

					if (contact.Phones == null)
						continue;

					if (MyConfig.isiOS6 && contact.Addresses.Count() == 0 && contact.DisplayName.ToLower() == "device owner")
						continue;

					contactsList.Add(contact);
				}

				// The whole list is replaced, so readers such as the keypad see the new contacts
				// from this assignment on.
				appDelegate.contacts = contactsList;

				// The table's source gets the new list, indexed and filtered by the search text.
				// LoadContacts is called with its default, so every refresh selects the all tab.
				// If the lock is still held, this refresh does not reload the table.
				InvokeOnMainThread(() => {
					var source = tableView.contactsTableViewSource;
					source.contactsList = contactsList;
					source.IndexContactsList();
					source.FilterContactsList(searchBar.Text);
					LoadContacts();
				});
			});
		}

		private void ContactsDidUpdate(NSNotification notification)
		{
			// Update Contacts
			UpdateContacts();
		}

		private void FavoritesDidUpdate(NSNotification notification)
		{
		}
		#endregion
		#region Clean Memory
		public override void ReleaseDesignerOutlets ()
		{
			base.ReleaseDesignerOutlets ();
		}

		/// <summary>
		/// Removes each notification observer that was registered before the base disposal, so no
		/// notification reaches this controller afterwards.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			ReleaseDesignerOutlets ();
			if (MYContactsDidUpdate != null)
			{
				NSNotificationCenter.DefaultCenter.RemoveObserver(MYContactsDidUpdate);
				MYContactsDidUpdate = null;
			}
			if (MYFavoritesDidUpdate != null)
			{
				NSNotificationCenter.DefaultCenter.RemoveObserver(MYFavoritesDidUpdate);
				MYFavoritesDidUpdate = null;
			}
			base.Dispose(disposing);
		}
		#endregion
	}
}
