/*
 * Country list opened from the keypad's country code button. Choosing a country makes it the
 * account's default country, saves the account, goes back and tells the keypad through the
 * MYDefaultCountryDidUpdate notification.
 */
using System.Collections.Generic;
using System.Drawing;
using MonoTouch.Foundation;
using MonoTouch.UIKit;
using torlaTia.Core;

namespace torlaTia.iOS
{
	[Register ("CountriesViewController")]
	public class CountriesViewController : BaseViewController
	{
		private UITableView tableView { get; set; }

		public CountriesViewController ()
		{
			Title = "Countries";
		}

		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();

			// Read from countries.json once, when the view loads; the source keeps that list for
			// as long as it lives.
			tableView = new UITableView (View.Bounds) { Source = new CountriesTableViewSource (this, LocalDataManager.Instance.GetCountries ()) };
			View.AddSubview (tableView);
		}

		/// <summary>
		/// Needs a signed-in account, since it writes into Request.account_model itself.
		/// SaveAccountModel stores that account and then reloads Request.account_model from the
		/// device, so later FormatPhoneNumber calls use the new country.
		/// </summary>
		private void SelectCountry (APP_CountryModel _country)
		{
			var account = Request.account_model;
			account.default_country_code = _country.code;
			LocalDataManager.Instance.SaveAccountModel (account);

			NavigationController.PopViewControllerAnimated (true);
			// The notification carries no object; the new code is in Request.account_model.
			NSNotificationCenter.DefaultCenter.PostNotificationName ("MYDefaultCountryDidUpdate", null);
		}

		/// <summary>
		/// One row a country; with no countries, one empty row as tall as the table.
		/// </summary>
		private class CountriesTableViewSource : UITableViewSource
		{
			private NSString cellIdentifier = new NSString ("CountryCell");
			private CountriesViewController controller;
			private List<APP_CountryModel> countries;

			public CountriesTableViewSource (CountriesViewController _controller, List<APP_CountryModel> _countries)
			{
				controller = _controller;
				countries = _countries;
			}

			public override int RowsInSection (UITableView tableview, int section)
			{
				// An empty list still gives one row, for the empty cell: 3 countries give 3 rows,
				// none gives 1.
				return System.Math.Max (1, countries.Count);
			}

			public override UITableViewCell GetCell (UITableView tableView, NSIndexPath indexPath)
			{
				// Each row gets a new cell with new subviews; nothing is dequeued, so no labels
				// carry over from another row.
				var cell = new CountrySelectTableViewCell (cellIdentifier);
				var topBorder = new UIView (new RectangleF (0f, 0f, 320f, 1f));
				// Three columns on a 320-point row: name from x 10, code from 180, rate from 230
				// to 310.
				var labels = new [] { new UILabel (new RectangleF (10f, 0f, 170f, 44f)), new UILabel (new RectangleF (180f, 0f, 50f, 44f)), new UILabel (new RectangleF (230f, 0f, 80f, 44f)) };
				cell.topBorder = topBorder;
				cell.nameLabel = labels [0];
				cell.codeLabel = labels [1];
				cell.rateLabel = labels [2];
				cell.ContentView.AddSubview (topBorder);
				foreach (var label in labels)
					cell.ContentView.AddSubview (label);

				if (countries.Count == 0) {
					cell.SetCellToEmpty (tableView.Frame.Height);
					return cell;
				}

				var country = countries [indexPath.Row];
				labels [0].Text = country.name;
				// Code and rate show as stored, upper-cased and wrapped: code "us" with rate
				// "0.02" shows "US" and "$0.02/min".
				labels [1].Text = country.code.ToUpper ();
				labels [2].Text = "$" + country.rate + "/min";
				cell.SetCellToRegular ();
				return cell;
			}

			public override void RowSelected (UITableView tableView, NSIndexPath indexPath)
			{
				// Keeps a tap on the lone empty row from indexing an empty list.
				if (countries.Count > 0)
					controller.SelectCountry (countries [indexPath.Row]);
			}
		}
	}
}
