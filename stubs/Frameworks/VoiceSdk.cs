/*
 * Stand-in for the native voice SDK that the PlivoSharp binding wraps: it keeps the login, dials
 * a SIP address, prints what it is asked to do and answers through its callbacks on the main
 * thread. With no far end here, a placed call rings, is answered and hangs up at once.
 */
using System;
using MonoTouch.UIKit;

namespace NativeVoice
{
	public class VoiceEndpoint
	{
		public event Action LoggedIn;
		public event Action LoginFailed;
		public event Action<VoiceCall> Ringing;
		public event Action<VoiceCall> Answered;
		public event Action<VoiceCall> Hangup;
		public event Action<VoiceCall> Invalid;

		public string Username { get; private set; }

		public void Login (string _username, string _password)
		{
			Console.WriteLine ("login " + _username);
			MainLoop.Post (() => {
				Username = String.IsNullOrEmpty (_username) ? null : _username;
				var callback = Username != null ? LoggedIn : LoginFailed;
				if (callback != null) callback ();
			});
		}

		public void Logout ()
		{
			Console.WriteLine ("logout " + Username);
			Username = null;
		}

		internal void Raise (Action<VoiceCall> _callback, VoiceCall _call)
		{
			MainLoop.Post (() => { if (_callback != null) _callback (_call); });
		}

		internal void Dial (VoiceCall _call)
		{
			if (Username == null || !_call.SipUri.StartsWith ("sip:")) {
				Raise (Invalid, _call);
				return;
			}
			Console.WriteLine ("call " + _call.SipUri);
			Raise (Ringing, _call);
			Raise (Answered, _call);
			MainLoop.Post (_call.Disconnect);
		}

		internal void End (VoiceCall _call)
		{
			Console.WriteLine ("hangup " + _call.SipUri);
			Raise (Hangup, _call);
		}
	}

	public class VoiceCall
	{
		private VoiceEndpoint endpoint;
		private bool ended;

		public VoiceCall (VoiceEndpoint _endpoint) { endpoint = _endpoint; }

		public string SipUri { get; private set; }
		public bool Muted { get; set; }

		public void Call (string _sipUri)
		{
			SipUri = _sipUri;
			endpoint.Dial (this);
		}

		public void SendDigits (string _digits)
		{
			Console.WriteLine ("digits " + _digits);
		}

		public void Disconnect ()
		{
			if (ended)
				return;
			ended = true;
			endpoint.End (this);
		}
	}
}
