/*
 * Table view whose source is the contacts list.
 */
using System.Drawing;
using MonoTouch.UIKit;

namespace torlaTia.iOS
{
	public class BaseTableView : UITableView
	{
		public BaseTableView (RectangleF _frame) : base (_frame)
		{
		}

		public ContactsTableViewSource contactsTableViewSource {
			get { return Source as ContactsTableViewSource; }
			set { Source = value; }
		}
	}
}
