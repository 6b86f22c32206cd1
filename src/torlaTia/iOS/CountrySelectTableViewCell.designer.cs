/*
 * The views of a country row: its top border and its name, code and rate labels.
 */
using MonoTouch.Foundation;
using MonoTouch.UIKit;

namespace torlaTia.iOS
{
	public partial class CountrySelectTableViewCell
	{
		private UIView _topBorder;
		private UILabel _nameLabel;
		private UILabel _codeLabel;
		private UILabel _rateLabel;

		public CountrySelectTableViewCell (NSString _reuseIdentifier) : base (UITableViewCellStyle.Default, _reuseIdentifier)
		{
		}
	}
}
