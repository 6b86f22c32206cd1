/*
 * Subclass of PlivoEndpoint that overrides its login, outgoing call, incoming call and incoming
 * digit callbacks. Every override here has an empty body, so none of these events leads to any
 * action in this class.
 */
using MonoTouch.Foundation;
using MonoTouch.UIKit;
using torlaTia.Core;
using torlaTia.iOS.PlivoSharp;

namespace torlaTia.iOS
{
	public class MyPlivoEndpoint : PlivoEndpoint
	{
		private AppDelegate appDelegate;

		public MyPlivoEndpoint ()
		{
		}

		#region Login
		public override void OnLoginNotification ()
		{
		}
		
		public override void OnLoginFailedNotification ()
		{
		}
		#endregion
		
		#region Outgoing
		/// <summary>
		/// The outgoing call callbacks, for invalid, rejected, ringing, answered and hangup, each
		/// receive the PlivoOutgoing object for that call.
		/// </summary>
		public override void OnOutgoingCallInvalidNotification (PlivoOutgoing _outgoing)
		{
		}
		
		public override void OnOutgoingCallRejectedNotification (PlivoOutgoing _outgoing)
		{
		}

		public override void OnOutgoingCallRingingNotification (PlivoOutgoing _outgoing)
		{
		}
		
		public override void OnOutgoingCallAnsweredNotification (PlivoOutgoing _outgoing)
		{
		}
		
		public override void OnOutgoingCallHangupNotification (PlivoOutgoing _outgoing)
		{
		}
		#endregion
		
		#region Incoming
		public override void OnIncomingCallNotification (PlivoIncoming _incoming)
		{
		}
		
		public override void OnIncomingCallHangupNotification (PlivoIncoming _incoming)
		{
		}
		
		public override void OnIncomingCallRejectedNotification (PlivoIncoming _incoming)
		{
		}
		#endregion

		public override void OnIncomingDigitNotification (string _digit)
		{
		}
	}
}
