/*
 * Base of the app's screens. The two image names give the screen's tab its normal and selected
 * images; UpdateViewController refreshes a screen when the app comes back or its data changes.
 */
using MonoTouch.Foundation;
using MonoTouch.UIKit;

namespace torlaTia.iOS
{
	public class BaseViewController : UIViewController
	{
		private string imageName;
		private string selectedImageName;

		public string tabBarItemImageName {
			get { return imageName; }
			set { imageName = value; TabBarItem.Image = UIImage.FromBundle ("images/" + value); }
		}

		public string tabBarItemImageSelectedName {
			get { return selectedImageName; }
			set { selectedImageName = value; TabBarItem.SelectedImage = UIImage.FromBundle ("images/" + value); }
		}

		public virtual void UpdateViewController ()
		{
		}

		public virtual void ReleaseDesignerOutlets ()
		{
		}
	}
}
