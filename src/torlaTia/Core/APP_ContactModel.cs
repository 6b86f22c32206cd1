/*
 * The answer to adding or removing a favorite: the account's favorite contact ids after the change.
 */
namespace torlaTia.Core
{
	public class APP_ContactModel : APP_BaseModel
	{
		public string[] favorites { get; set; }
	}
}
