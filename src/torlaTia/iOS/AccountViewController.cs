/*
 * The account tab of the tab bar.
 */
using MonoTouch.Foundation;

namespace torlaTia.iOS
{
	[Register ("AccountViewController")]
	public class AccountViewController : BaseViewController
	{
	}
}
