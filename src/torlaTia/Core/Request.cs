/*
 * The web API. Each request type is a path below SERVER_URL; the data goes out as JSON and the
 * answer comes back to the callback, on the main thread, as the model that its type calls for.
 * When the server can't be reached or answers no JSON, the network alert shows instead.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using MonoTouch.CoreFoundation;
using torlaTia.iOS;

namespace torlaTia.Core
{
	public static class Request
	{
		public const string TYPE_LOGIN = "login";
		public const string TYPE_ADD_CONTACT = "add_contact";
		public const string TYPE_REMOVE_CONTACT = "remove_contact";
		public const string SOURCE_IOS = "ios";

		private static HttpClient client = new HttpClient ();

		/// <summary>
		/// The web API's address, from the setting TORLATIA_SERVER_URL; it always ends with a slash.
		/// </summary>
		public static string SERVER_URL {
			get {
				var url = Environment.GetEnvironmentVariable ("TORLATIA_SERVER_URL");
				return (String.IsNullOrEmpty (url) ? "http://127.0.0.1:5080" : url).TrimEnd ('/') + "/";
			}
		}

		/// <summary>
		/// The signed-in account, as LocalDataManager last saved it.
		/// </summary>
		public static APP_AccountModel account_model { get; set; }

		public static async void RunAPI (string _type, object _data, Action<APP_BaseModel> _callback)
		{
			APP_BaseModel model = null;
			var modelType = _type == TYPE_LOGIN ? typeof (APP_AccountModel) : typeof (APP_ContactModel);
			try {
				var content = new StringContent (JsonSerializer.Serialize (_data), Encoding.UTF8, "application/json");
				var response = await client.PostAsync (SERVER_URL + _type, content).ConfigureAwait (false);
				model = (APP_BaseModel)JsonSerializer.Deserialize (await response.Content.ReadAsStringAsync ().ConfigureAwait (false), modelType);
			} catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is JsonException) {
				model = null;
			}
			DispatchQueue.MainQueue.DispatchAsync (() => {
				if (model == null)
					MyAlerts.ThrowNetworkAlert ();
				else
					_callback (model);
			});
		}
	}
}
