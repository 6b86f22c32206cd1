/*
 * What every web API answer holds: whether it succeeded and, when not, the error to show.
 */
namespace torlaTia.Core
{
	public class APP_BaseModel
	{
		public bool success { get; set; }
		public string error_title { get; set; }
		public string error { get; set; }
	}
}
