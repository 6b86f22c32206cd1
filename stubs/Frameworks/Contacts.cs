/*
 * Stand-ins for Xamarin.Contacts and MonoTouch.AddressBook / AddressBookUI: the device's address
 * book is the file contacts.txt in the device folder (setting TORLATIA_DEVICE). One person a
 * block of "key: value" lines (id, first, last, phone "<label> <number>", address), blocks apart
 * by a blank line; the first block is the owner's card.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MonoTouch.AddressBook;
using MonoTouch.Foundation;
using MonoTouch.UIKit;

namespace Xamarin.Contacts
{
	public class Phone
	{
		public string Label { get; set; }
		public string Number { get; set; }
	}

	public class Address
	{
		public string StreetAddress { get; set; }
	}

	public class Contact
	{
		internal List<Phone> phones = new List<Phone> ();
		internal List<Address> addresses = new List<Address> ();

		public string Id { get; internal set; }
		public string FirstName { get; internal set; }
		public string LastName { get; internal set; }
		public string DisplayName {
			get {
				var name = ((FirstName ?? "") + " " + (LastName ?? "")).Trim ();
				return name.Length > 0 ? name : "No Name";
			}
		}
		/// Null for a person without phone numbers.
		public IEnumerable<Phone> Phones { get { return phones.Count > 0 ? phones : null; } }
		public IEnumerable<Address> Addresses { get { return addresses; } }

		/// The stand-in's people have no pictures.
		public UIImage GetThumbnail () { return null; }

		public ABPerson AsABPerson ()
		{
			return new ABPerson { FirstName = FirstName, LastName = LastName, phones = phones.ToList () };
		}
	}

	public class AddressBook : IEnumerable<Contact>
	{
		internal static string FilePath { get { return Path.Combine (DeviceStorage.Folder, "contacts.txt"); } }

		private List<Contact> contacts = new List<Contact> ();

		public AddressBook ()
		{
			if (!File.Exists (FilePath))
				return;
			Contact contact = null;
			foreach (var line in File.ReadAllLines (FilePath).Select (l => l.Trim ()).Concat (new [] { "" })) {
				var colon = line.IndexOf (':');
				if (line.StartsWith ("#") || (colon < 0 && line.Length > 0))
					continue;
				if (line.Length == 0) {
					if (contact != null) contacts.Add (contact);
					contact = null;
					continue;
				}
				contact = contact ?? new Contact { Id = contacts.Count.ToString () };
				var value = line.Substring (colon + 1).Trim ();
				switch (line.Substring (0, colon).Trim ()) {
				case "id": contact.Id = value; break;
				case "first": contact.FirstName = value; break;
				case "last": contact.LastName = value; break;
				case "address": contact.addresses.Add (new Address { StreetAddress = value }); break;
				case "phone":
					var space = value.IndexOf (' ');
					contact.phones.Add (new Phone { Label = space < 0 ? "phone" : value.Substring (0, space), Number = value.Substring (space + 1) });
					break;
				}
			}
		}

		/// The stand-in's device grants access to its contacts.
		public Task<bool> RequestPermission () { return Task.Run (() => true); }

		public IEnumerator<Contact> GetEnumerator () { return contacts.GetEnumerator (); }
		IEnumerator IEnumerable.GetEnumerator () { return GetEnumerator (); }

		internal static void Append (ABPerson _person)
		{
			var block = "\nfirst: " + _person.FirstName + "\nlast: " + _person.LastName + "\n" + String.Concat (_person.phones.Select (p => "phone: " + p.Label + " " + p.Number + "\n"));
			Directory.CreateDirectory (DeviceStorage.Folder);
			File.AppendAllText (FilePath, block);
		}
	}
}

namespace MonoTouch.AddressBook
{
	using Xamarin.Contacts;

	public enum ABAuthorizationStatus { NotDetermined, Restricted, Denied, Authorized }

	public class ABAddressBook : NSObject
	{
		/// <summary>
		/// Always Authorized in this stub, unlike iOS, which reports the user's choice and gives
		/// NotDetermined until the user has been asked.
		/// </summary>
		public static ABAuthorizationStatus GetAuthorizationStatus () { return ABAuthorizationStatus.Authorized; }
	}

	public class ABPerson : NSObject
	{
		internal List<Phone> phones = new List<Phone> ();
		public string FirstName { get; set; }
		public string LastName { get; set; }
	}
}

namespace MonoTouch.AddressBookUI
{
	using System.Drawing;
	using MonoTouch.AddressBook;
	using Xamarin.Contacts;

	public class ABPersonViewPerformDefaultActionEventArgs : EventArgs
	{
		public ABPerson Person { get; internal set; }
		public int? Identifier { get; internal set; }
		public bool ShouldPerformDefaultAction { get; set; }
	}

	/// Shows the person's name and a button per phone number; a tap on a number asks the handler,
	/// and dials it through the system only when the handler lets the default action run.
	public class ABUnknownPersonViewController : UIViewController
	{
		public bool AllowsActions { get; set; }
		public ABPerson DisplayedPerson { get; set; }
		public event EventHandler<ABPersonViewPerformDefaultActionEventArgs> PerformDefaultAction;

		public override void ViewDidLoad ()
		{
			View.AddSubview (new UILabel { Text = ((DisplayedPerson.FirstName ?? "") + " " + (DisplayedPerson.LastName ?? "")).Trim () });
			for (var i = 0; i < DisplayedPerson.phones.Count; i++) {
				var identifier = i;
				var phone = DisplayedPerson.phones [i];
				var button = new UIButton ();
				button.SetTitle (phone.Label + " " + phone.Number, UIControlState.Normal);
				button.TouchUpInside += (s, e) => {
					// Identifier here is the phone's position in the list; on iOS it is the
					// phone's multi-value identifier, which need not equal its position.
					var args = new ABPersonViewPerformDefaultActionEventArgs { Person = DisplayedPerson, Identifier = identifier };
					if (PerformDefaultAction != null) PerformDefaultAction (this, args);
					if (args.ShouldPerformDefaultAction && AllowsActions)
						UIApplication.SharedApplication.OpenUrl (new NSUrl ("tel:" + phone.Number.Replace (" ", "")));
				};
				View.AddSubview (button);
			}
		}
	}

	public class ABNewPersonCompleteEventArgs : EventArgs
	{
		public ABPerson Person { get; internal set; }
		public bool Completed { get { return Person != null; } }
	}

	/// An empty new-person form; Done adds the person to the device's address book.
	public class ABNewPersonViewController : UIViewController
	{
		public event EventHandler<ABNewPersonCompleteEventArgs> NewPersonComplete;

		public ABNewPersonViewController ()
		{
			// The stub's form has only Done; the iOS form also has Cancel, which completes with a
			// null Person, so Completed is false.
			NavigationItem.RightBarButtonItem = new UIBarButtonItem (UIBarButtonSystemItem.Done, (s, e) => {
				var fields = View.Subviews.OfType<UITextField> ().Select (f => f.Text).ToArray ();
				var person = new ABPerson { FirstName = fields [0], LastName = fields [1] };
				if (fields [2].Length > 0)
					person.phones.Add (new Phone { Label = "mobile", Number = fields [2] });
				AddressBook.Append (person);
				if (NewPersonComplete != null) NewPersonComplete (this, new ABNewPersonCompleteEventArgs { Person = person });
			});
		}

		public override void ViewDidLoad ()
		{
			foreach (var placeholder in new [] { "First", "Last", "Phone" })
				View.AddSubview (new UITextField (RectangleF.Empty) { Placeholder = placeholder });
		}
	}
}
