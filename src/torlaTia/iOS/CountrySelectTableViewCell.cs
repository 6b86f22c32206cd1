/*
 * The views handed in through the write-only properties below are the ones the two state methods
 * toggle and Dispose releases.
 */
using System.Drawing;
using MonoTouch.Foundation;
using MonoTouch.UIKit;

using torlaTia.Core;

namespace torlaTia.iOS
{
	public partial class CountrySelectTableViewCell : UITableViewCell
	{
		public UIView topBorder { set { _topBorder = value; } }
		public UILabel nameLabel { set { _nameLabel = value; } }
		public UILabel codeLabel { set { _codeLabel = value; } }
		public UILabel rateLabel { set { _rateLabel = value; } }

		protected override void Dispose (bool disposing) {
			base.Dispose (disposing);
			if (!disposing)
				return;

			_nameLabel.Dispose ();
			_nameLabel = null;

			_codeLabel.Dispose ();
			_codeLabel = null;

			_rateLabel.Dispose ();
			_rateLabel = null;

			_topBorder.Dispose ();
			_topBorder = null;
		}

		public void SetCellToEmpty(float _tableHeight)
		{
			_nameLabel.Hidden = true;
			_codeLabel.Hidden = true;
			_rateLabel.Hidden = true;
			// The border gets a fixed width of 320 from the cell's origin, so a table height of
			// 480 gives a 320 by 480 frame.
			_topBorder.Frame = new RectangleF(0,0,320,_tableHeight);
		}

		public void SetCellToRegular()
		{
			_nameLabel.Hidden = false;
			_codeLabel.Hidden = false;
			_rateLabel.Hidden = false;
		}
	}
}
