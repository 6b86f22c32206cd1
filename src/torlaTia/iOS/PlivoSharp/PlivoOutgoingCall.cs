/*
 * Wraps one native voice call, made from the endpoint given at construction, behind PlivoOutgoing;
 * dialing, hanging up, muting and digit requests go straight to it.
 */
using MonoTouch.Foundation;

namespace torlaTia.iOS.PlivoSharp {
	/// <summary>
	/// The binding's outgoing call: hands each request on to the native SDK's call.
	/// </summary>
	public class PlivoOutgoingCall : NSObject, PlivoOutgoing {
		private NativeVoice.VoiceCall call;

		public PlivoOutgoingCall (NativeVoice.VoiceEndpoint _endpoint)
		{
			call = new NativeVoice.VoiceCall (_endpoint);
		}

		public PlivoCallId CallId { get; set; }
		public PlivoAccId AccId { get; set; }
		public PlivoCallState State { get; set; }

		public void Call (string sipURI)
		{
			// The only place in this class that changes State; it already reads Dialing before the
			// native call starts.
			State = PlivoCallState.Dialing;
			call.Call (sipURI);
		}

		public void Call (string sipURI, NSDictionary headers)
		{
			Call (sipURI);
		}

		public void Disconnect ()
		{
			call.Disconnect ();
		}

		public void Mute ()
		{
			call.Muted = true;
		}

		public void Unmute ()
		{
			call.Muted = false;
		}

		public void SendDigits (string digits)
		{
			call.SendDigits (digits);
		}
	}
}
