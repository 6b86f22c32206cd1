/*
 * Global OS version flags. isiOS6 starts false because it has no initializer.
 */
namespace torlaTia.iOS
{
	public static class MyConfig {
		public static bool isiOS6;
		public static bool isiOS7 = false;
	}
}
