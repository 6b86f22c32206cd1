/*
 * Stand-ins for MonoTouch.CoreGraphics, CoreAnimation, CoreFoundation, CoreMedia, AudioToolbox and
 * AVFoundation (Xamarin.iOS classic): only the members torlaTia calls. Sounds are checked and
 * kept, not played; the microphone permission is granted.
 */
using System;
using System.Drawing;
using System.IO;
using MonoTouch.Foundation;
using MonoTouch.UIKit;

namespace MonoTouch.CoreGraphics
{
	public enum CGBlendMode { Normal, DestinationIn }

	public static class RectangleFExtensions
	{
		public static float GetMidX (this RectangleF _rect) { return _rect.X + _rect.Width / 2f; }
		public static float GetMidY (this RectangleF _rect) { return _rect.Y + _rect.Height / 2f; }
	}
}

namespace MonoTouch.CoreAnimation
{
	/// Imported by the contact detail screen; nothing of it is called.
	public class CALayer : NSObject { }
}

namespace MonoTouch.CoreFoundation
{
	public class DispatchQueue : NSObject
	{
		public static DispatchQueue MainQueue { get; } = new DispatchQueue ();

		public void DispatchAsync (NSAction _action) { MainLoop.Post (() => _action ()); }
	}
}

namespace MonoTouch.CoreMedia
{
	public struct CMTime
	{
		public long Value;
		public int TimeScale;
		public CMTime (long _value, int _timescale) { Value = _value; TimeScale = _timescale; }
	}
}

namespace MonoTouch.AudioToolbox
{
	public class SystemSound : NSObject
	{
		/// Like the system, refuses a sound file that is not there.
		public SystemSound (NSUrl _url)
		{
			if (!File.Exists (_url.Path))
				throw new FileNotFoundException ("no sound file", _url.Path);
		}

		public void PlaySystemSound () { }
	}
}

namespace MonoTouch.AVFoundation
{
	using MonoTouch.CoreMedia;

	public class AVPlayer : NSObject
	{
		public AVPlayer (NSUrl _url) { }
		public float Volume { get; set; }
		public void Seek (CMTime _time) { }
		public void Play () { }
		public void Pause () { }
	}

	public delegate void AVPermissionGranted (bool granted);

	public class AVAudioSession : NSObject
	{
		private static AVAudioSession shared = new AVAudioSession ();

		public static AVAudioSession SharedInstance () { return shared; }

		/// The stand-in grants the microphone; the answer comes on the main thread.
		public void RequestRecordPermission (AVPermissionGranted _responseCallback)
		{
			MainLoop.Post (() => _responseCallback (true));
		}
	}
}
