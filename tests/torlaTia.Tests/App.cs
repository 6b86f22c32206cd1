/*
 * Runs the app as a user does: its start command on a device folder of its own, against a web
 * API stand-in of its own, fed commands on the text screen; returns what the screen printed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace torlaTia.Tests
{
	public static class App
	{
		/// <summary>
		/// Computed once, when the class is first used.
		/// </summary>
		public static readonly string Root = FindRoot ();

		/// <summary>
		/// Commands are separated by a semicolon and a space, which Run turns into separate input
		/// lines.
		/// </summary>
		public const string SignIn = "type Email ada@example.com; type Password lovelace; tap Sign In";

		public static string Run (string _commands, string _contacts = null, string _accounts = null, bool _serverDown = false, string _pasteboard = null)
		{
			// A fresh folder per run keeps each test's device files and server data apart.
			var folder = Path.Combine (Path.GetTempPath (), "torlaTia-" + Guid.NewGuid ().ToString ("N"));
			Directory.CreateDirectory (folder);
			// If no contacts are passed, the stub device contacts are copied.
			File.WriteAllText (Path.Combine (folder, "contacts.txt"), _contacts ?? File.ReadAllText (Path.Combine (Root, "stubs", "device", "contacts.txt")));
			if (_pasteboard != null)
				File.WriteAllText (Path.Combine (folder, "pasteboard.txt"), _pasteboard);
			var dataFile = Path.Combine (folder, "accounts.json");
			// The server gets a copy of the accounts, so anything done to that file stays in this
			// run's folder.
			File.WriteAllText (dataFile, _accounts ?? File.ReadAllText (Path.Combine (Root, "stubs", "ApiServer", "accounts.json")));

			// Asks the system for a free port, giving each run its own address.
			var url = "http://127.0.0.1:" + FreePort () + "/";
			var server = _serverDown ? null : torlaTia.ApiServer.Program.Start (url, dataFile);
			try {
				// The app is taken from the same build configuration as the tests, for example
				// Debug for a base directory ending in Debug/net10.0.
				var app = Path.Combine (Root, "bin", new DirectoryInfo (AppContext.BaseDirectory).Parent.Name, "net10.0", "torlaTia.dll");
				var start = new ProcessStartInfo ("dotnet", "\"" + app + "\"") {
					RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false,
					WorkingDirectory = Path.GetDirectoryName (app)
				};
				start.Environment ["TORLATIA_DEVICE"] = folder;
				start.Environment ["TORLATIA_SERVER_URL"] = url;
				using (var process = Process.Start (start)) {
					// Quit is appended so that the app exits and ReadToEnd can return.
					process.StandardInput.Write (_commands.Replace ("; ", "\n") + "\nquit\n");
					process.StandardInput.Close ();
					// Output is read to the end before waiting, so a full output pipe cannot keep
					// the app from exiting.
					var output = process.StandardOutput.ReadToEnd ();
					process.WaitForExit ();
					return output;
				}
			} finally {
				if (server != null)
					server.Stop ();
				Directory.Delete (folder, true);
			}
		}

		/// <summary>
		/// The last screen that the output printed, with what was printed after it.
		/// </summary>
		public static string LastScreen (string _output)
		{
			// If the output has no marker, LastIndexOf returns -1 and Substring throws.
			return _output.Substring (_output.LastIndexOf ("== "));
		}

		private static int FreePort ()
		{
			// Port 0 lets the system pick an unused port, which is read back and then released.
			var listener = new TcpListener (IPAddress.Loopback, 0);
			listener.Start ();
			var port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop ();
			return port;
		}

		private static string FindRoot ()
		{
			var folder = new DirectoryInfo (AppContext.BaseDirectory);
			// The search climbs parent folders. If none up to the root holds the project file,
			// folder becomes null and the loop throws.
			while (!File.Exists (Path.Combine (folder.FullName, "torlaTia.csproj")))
				folder = folder.Parent;
			return folder.FullName;
		}
	}
}
