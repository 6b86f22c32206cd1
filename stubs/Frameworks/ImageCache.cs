/*
 * Stand-in for SDWebImage's image cache: only its folder paths, inside the device folder.
 */
using System.IO;
using MonoTouch.Foundation;

namespace SDWebImage
{
	public class SDImageCache : NSObject
	{
		public static SDImageCache SharedImageCache { get; } = new SDImageCache ();

		public string DiskCachePath { get { return Path.Combine (DeviceStorage.Folder, "Library", "Caches", "ImageCache"); } }

		public string DefaultCachePathForKey (string _key) { return Path.Combine (DiskCachePath, _key); }
	}
}
