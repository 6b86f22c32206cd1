/*
 * A country of countries.json: its name, code, calling rate, and the number formats that
 * FormatPhoneNumber fills, shortest first, one # a digit.
 */
namespace torlaTia.Core
{
	public class APP_CountryModel
	{
		public string name { get; set; }
		public string code { get; set; }
		public string rate { get; set; }
		public string[] formats { get; set; }
	}
}
