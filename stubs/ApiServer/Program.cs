/*
 * Stand-in for the torlaTia web API server: a small HTTP server that answers the POST requests
 * the app's Request sends (login, add_contact, remove_contact) from the accounts in a JSON data
 * file, and writes each account's favorites back to it. It sells no subscription: every account
 * answers has_subscription false.
 *
 * dotnet run --project stubs/ApiServer [url] [data file]
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace torlaTia.ApiServer
{
	/// <summary>
	/// Serves the app's JSON POST requests from a data file of accounts. Main takes the URL from
	/// the first argument, then TORLATIA_SERVER_URL, then a local default, and Start's background
	/// thread answers one request at a time. Answer parses the body, strips the slashes from the
	/// path and passes both to Handle under dataLock. Handle reads the file again on every request
	/// and returns null for an unknown path, which becomes a 404. For add_contact, the favorite is
	/// removed first and then appended, so ["a","b"] plus "a" gives ["b","a"], with no duplicate.
	/// </summary>
	public class Account
	{
		public string email { get; set; }
		public string password { get; set; }
		public string user_md5 { get; set; }
		public string plivo_key { get; set; }
		public string default_country_code { get; set; }
		public List<string> favorites { get; set; } = new List<string> ();
	}

	public class Program
	{
		private static readonly object dataLock = new object ();

		public static void Main (string[] _args)
		{
			var url = _args.Length > 0 ? _args [0] : Environment.GetEnvironmentVariable ("TORLATIA_SERVER_URL") ?? "http://127.0.0.1:5080/";
			var dataFile = _args.Length > 1 ? _args [1] : Path.Combine (AppContext.BaseDirectory, "accounts.json");
			Start (url, dataFile);
			Console.WriteLine ("torlaTia web API stand-in on " + url + " with " + dataFile);
			System.Threading.Thread.Sleep (System.Threading.Timeout.Infinite);
		}

		/// <summary>
		/// Starts answering on _url in the background and returns the listener.
		/// </summary>
		public static HttpListener Start (string _url, string _dataFile)
		{
			var listener = new HttpListener ();
			listener.Prefixes.Add (_url.TrimEnd ('/') + "/");
			listener.Start ();
			new System.Threading.Thread (() => {
				while (listener.IsListening) {
					HttpListenerContext context;
					try {
						context = listener.GetContext ();
					} catch (Exception) {
						return;
					}
					Answer (context, _dataFile);
				}
			}) { IsBackground = true }.Start ();
			return listener;
		}

		private static void Answer (HttpListenerContext _context, string _dataFile)
		{
			JsonObject answer;
			try {
				var body = new StreamReader (_context.Request.InputStream).ReadToEnd ();
				var data = JsonNode.Parse (body).AsObject ();
				lock (dataLock)
					answer = Handle (_context.Request.Url.AbsolutePath.Trim ('/'), data, _dataFile);
			} catch (Exception e) when (e is JsonException || e is InvalidOperationException) {
				answer = Error ("Bad Request", "The request could not be read.");
			}
			if (answer == null) {
				_context.Response.StatusCode = 404;
				answer = Error ("Not Found", "There is no such request.");
			}
			var bytes = Encoding.UTF8.GetBytes (answer.ToJsonString ());
			_context.Response.ContentType = "application/json";
			_context.Response.OutputStream.Write (bytes, 0, bytes.Length);
			_context.Response.Close ();
		}

		private static JsonObject Handle (string _type, JsonObject _data, string _dataFile)
		{
			var accounts = JsonSerializer.Deserialize<List<Account>> (File.ReadAllText (_dataFile));
			switch (_type) {
			case "login":
				var email = (string)_data ["email"];
				var password = (string)_data ["password"];
				if (String.IsNullOrEmpty (email) || String.IsNullOrEmpty (password))
					return Error ("1 Problem Found", "Please enter your email and password.");
				var account = accounts.FirstOrDefault (a => String.Equals (a.email, email.Trim (), StringComparison.OrdinalIgnoreCase));
				if (account == null || account.password != password)
					return Error ("Login Failed", "The email or password is incorrect.");
				return new JsonObject {
					["success"] = true,
					["user_md5"] = account.user_md5,
					["plivo_key"] = account.plivo_key,
					["default_country_code"] = account.default_country_code,
					["has_subscription"] = false
				};
			case "add_contact":
			case "remove_contact":
				var owner = accounts.FirstOrDefault (a => a.user_md5 == (string)_data ["user_md5"]);
				var favorite = (string)_data ["favorite"];
				if (owner == null)
					return Error ("Not Signed In", "Please sign in again.");
				if (String.IsNullOrEmpty (favorite))
					return Error ("1 Problem Found", "No contact was given.");
				owner.favorites.Remove (favorite);
				if (_type == "add_contact")
					owner.favorites.Add (favorite);
				File.WriteAllText (_dataFile, JsonSerializer.Serialize (accounts, new JsonSerializerOptions { WriteIndented = true }));
				return new JsonObject { ["success"] = true, ["favorites"] = new JsonArray (owner.favorites.Select (f => (JsonNode)f).ToArray ()) };
			}
			return null;
		}

		private static JsonObject Error (string _title, string _message)
		{
			return new JsonObject { ["success"] = false, ["error_title"] = _title, ["error"] = _message };
		}
	}
}
