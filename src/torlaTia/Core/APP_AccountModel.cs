/*
 * The signed-in account as the login answer gives it. plivo_key is the calling key; an account
 * without one can't sign in to calls.
 */
namespace torlaTia.Core
{
	public class APP_AccountModel : APP_BaseModel
	{
		public string user_md5 { get; set; }
		public string plivo_key { get; set; }
		public string default_country_code { get; set; }
		public bool has_subscription { get; set; }
	}
}
