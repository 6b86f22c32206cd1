/*
 * Stand-in for MonoTouch.Foundation and MonoTouch.ObjCRuntime (Xamarin.iOS classic): only the
 * members torlaTia calls, in memory. The device's storage is the folder that the setting
 * TORLATIA_DEVICE names (default: ./device); NSUserDefaults keeps its values there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using MonoTouch.UIKit;

namespace MonoTouch.ObjCRuntime
{
	public enum ArgumentSemantic { None, Assign, Copy, Retain }

	[AttributeUsage (AttributeTargets.All)]
	public class BaseTypeAttribute : Attribute
	{
		public BaseTypeAttribute (Type _type) { }
	}

	[AttributeUsage (AttributeTargets.All)]
	public class DisableDefaultCtorAttribute : Attribute { }
}

namespace MonoTouch.Foundation
{
	using MonoTouch.ObjCRuntime;

	public delegate void NSAction ();

	[AttributeUsage (AttributeTargets.Class)]
	public class RegisterAttribute : Attribute
	{
		public string Name { get; set; }
		public RegisterAttribute (string _name) { Name = _name; }
		public RegisterAttribute (string _name, bool _isWrapper) { Name = _name; }
	}

	[AttributeUsage (AttributeTargets.All)]
	public class ExportAttribute : Attribute
	{
		public ExportAttribute (string _selector) { }
		public ExportAttribute (string _selector, ArgumentSemantic _semantic) { }
	}

	[AttributeUsage (AttributeTargets.All)]
	public class ModelAttribute : Attribute { }

	public class NSObject : IDisposable
	{
		/// <summary>
		/// Off the main thread, this stub posts the action and returns at once. Xamarin's
		/// InvokeOnMainThread waits until the action has run on the main thread.
		/// </summary>
		public void InvokeOnMainThread (NSAction _action)
		{
			if (MainLoop.IsMainThread) _action ();
			else MainLoop.Post (() => _action ());
		}

		public void BeginInvokeOnMainThread (NSAction _action)
		{
			MainLoop.Post (() => _action ());
		}

		public void Dispose ()
		{
			Dispose (true);
		}

		protected virtual void Dispose (bool disposing) { }
	}

	public class NSAutoreleasePool : NSObject { }

	public class NSBundle : NSObject { }

	public class NSDictionary : NSObject { }

	public class NSError : NSObject { }

	public class NSString : NSObject
	{
		private string value;
		public NSString (string _value) { value = _value; }
		public override string ToString () { return value; }
	}

	public class NSUrl : NSObject
	{
		public string AbsoluteString { get; private set; }
		public string Path { get; private set; }

		public NSUrl (string _url) { AbsoluteString = _url; }

		/// A relative file name is found in the app bundle, the folder the app runs from.
		public static NSUrl FromFilename (string _path)
		{
			var path = System.IO.Path.Combine (AppContext.BaseDirectory, _path);
			return new NSUrl ("file://" + path) { Path = path };
		}

		public override string ToString () { return AbsoluteString; }
	}

	public class NSIndexPath : NSObject
	{
		public int Row { get; private set; }
		public int Section { get; private set; }

		public static NSIndexPath FromRowSection (int _row, int _section)
		{
			return new NSIndexPath { Row = _row, Section = _section };
		}
	}

	public class NSNotification : NSObject
	{
		public string Name { get; internal set; }
		public NSObject Object { get; internal set; }
	}

	public class NSNotificationCenter : NSObject
	{
		public static NSNotificationCenter DefaultCenter { get; internal set; } = new NSNotificationCenter ();

		private class Observer : NSObject
		{
			public string name;
			public Action<NSNotification> handler;
		}

		private List<Observer> observers = new List<Observer> ();

		public NSObject AddObserver (string _name, Action<NSNotification> _handler)
		{
			var observer = new Observer { name = _name, handler = _handler };
			observers.Add (observer);
			return observer;
		}

		public void RemoveObserver (NSObject _observer)
		{
			observers.Remove (_observer as Observer);
		}

		public void PostNotificationName (string _name, NSObject _object)
		{
			var notification = new NSNotification { Name = _name, Object = _object };
			foreach (var observer in observers.ToArray ())
				if (observer.name == _name) observer.handler (notification);
		}
	}

	public class NSFileManager : NSObject
	{
		public static NSFileManager DefaultManager { get; } = new NSFileManager ();

		public bool FileExists (string _path) { return File.Exists (_path); }

		/// <summary>
		/// Returns true even when no file was there, while NSFileManager reports a failure in that
		/// case.
		/// </summary>
		public bool Remove (string _path)
		{
			File.Delete (_path);
			return true;
		}
	}

	/// Values persist in Library/Preferences/defaults.json inside the device folder.
	public class NSUserDefaults : NSObject
	{
		private static string FilePath {
			get { return System.IO.Path.Combine (DeviceStorage.Folder, "Library", "Preferences", "defaults.json"); }
		}

		private Dictionary<string, string> values;

		/// <summary>
		/// Each read builds a new instance from the file, so a value set on one instance reaches
		/// another only after Synchronize. NSUserDefaults gives one shared object.
		/// </summary>
		public static NSUserDefaults StandardUserDefaults {
			get {
				var defaults = new NSUserDefaults { values = new Dictionary<string, string> () };
				if (File.Exists (FilePath))
					defaults.values = JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (FilePath));
				return defaults;
			}
		}

		public string StringForKey (string _key)
		{
			string value;
			return values.TryGetValue (_key, out value) ? value : null;
		}

		public void SetString (string _value, string _key)
		{
			values [_key] = _value;
		}

		public bool Synchronize ()
		{
			Directory.CreateDirectory (System.IO.Path.GetDirectoryName (FilePath));
			File.WriteAllText (FilePath, JsonSerializer.Serialize (values));
			return true;
		}
	}

	/// The device's storage folder, named by the setting TORLATIA_DEVICE.
	public static class DeviceStorage
	{
		public static string Folder {
			get {
				var folder = Environment.GetEnvironmentVariable ("TORLATIA_DEVICE");
				return System.IO.Path.GetFullPath (String.IsNullOrEmpty (folder) ? "device" : folder);
			}
		}
	}
}
