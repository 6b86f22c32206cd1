/*
 * Keeps the signed-in account and the favorite contact ids on the device (NSUserDefaults), so
 * they are read back on the next start, and reads the countries shipped with the app.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using MonoTouch.Foundation;

namespace torlaTia.Core
{
	public class LocalDataManager
	{
		private const string ACCOUNT_MODEL_KEY = "account_model";
		private const string RECENT_CONTACTS_KEY = "recent_contacts";

		public static LocalDataManager Instance { get; } = new LocalDataManager ();

		/// <summary>
		/// Stores the account and makes it Request.account_model.
		/// </summary>
		public void SaveAccountModel (APP_AccountModel _model)
		{
			Save (ACCOUNT_MODEL_KEY, JsonSerializer.Serialize (_model));
			Helpers.UpdateData ();
		}

		public APP_AccountModel LoadAccountModel ()
		{
			var json = NSUserDefaults.StandardUserDefaults.StringForKey (ACCOUNT_MODEL_KEY);
			return json == null ? null : JsonSerializer.Deserialize<APP_AccountModel> (json);
		}

		public void SaveRecentContactsFromArray (string[] _contactIds)
		{
			Save (RECENT_CONTACTS_KEY, JsonSerializer.Serialize (_contactIds));
		}

		/// <summary>
		/// The favorite contact ids last stored, or none.
		/// </summary>
		public string[] GetRecentContacts ()
		{
			var json = NSUserDefaults.StandardUserDefaults.StringForKey (RECENT_CONTACTS_KEY);
			return (json == null ? null : JsonSerializer.Deserialize<string[]> (json)) ?? new string[0];
		}

		public List<APP_CountryModel> GetCountries ()
		{
			var json = File.ReadAllText (Path.Combine (AppDomain.CurrentDomain.BaseDirectory, "countries.json"));
			return JsonSerializer.Deserialize<List<APP_CountryModel>> (json);
		}

		private void Save (string _key, string _value)
		{
			var defaults = NSUserDefaults.StandardUserDefaults;
			defaults.SetString (_value, _key);
			defaults.Synchronize ();
		}
	}
}
