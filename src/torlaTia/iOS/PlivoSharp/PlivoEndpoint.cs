using System;
using System.Text.RegularExpressions;

using MonoTouch.Foundation;
using MonoTouch.ObjCRuntime;
using MonoTouch.UIKit;

namespace torlaTia.iOS.PlivoSharp {
	// @interface PlivoEndpoint : NSObject
	[Register ("PlivoEndpoint", true)]
	public class PlivoEndpoint : NSObject {
		private const string SIP_DOMAIN = "voice-app.example";

		/// <summary>
		/// The endpoint the app calls through; AppDelegate sets it to MyPlivoEndpoint at start.
		/// </summary>
		public static PlivoEndpoint Instance { get; set; }

		private NativeVoice.VoiceEndpoint endpoint = new NativeVoice.VoiceEndpoint ();
		private PlivoEndpointState state = PlivoEndpointState.UnRegistered;
		private PlivoOutgoingCall outgoing;
		private Action callEndedAction;

		/// <summary>
		/// The native endpoint's callbacks reach the notification methods below, so subclasses'
		/// overrides run; the action given to Call runs when that call ends.
		/// </summary>
		public PlivoEndpoint ()
		{
			endpoint.LoggedIn += () => { state = PlivoEndpointState.Registered; OnLoginNotification (); };
			endpoint.LoginFailed += () => { state = PlivoEndpointState.UnRegistered; OnLoginFailedNotification (); };
			endpoint.Ringing += call => { outgoing.State = PlivoCallState.Ringing; OnOutgoingCallRingingNotification (outgoing); };
			endpoint.Answered += call => { outgoing.State = PlivoCallState.Ongoing; OnOutgoingCallAnsweredNotification (outgoing); };
			endpoint.Hangup += call => { outgoing.State = PlivoCallState.Terminated; OnOutgoingCallHangupNotification (outgoing); EndCall (); };
			endpoint.Invalid += call => { outgoing.State = PlivoCallState.Terminated; OnOutgoingCallInvalidNotification (outgoing); MyAlerts.ThrowCallFailedAlert (); EndCall (); };
		}

		/// <summary>
		/// Logs in with the account's user name and password; _relogin logs out first.
		/// </summary>
		public void Login (bool _relogin, string _username, string _password)
		{
			if (_relogin)
				Logout ();
			Login (_username, _password);
		}

		/// <summary>
		/// Places an outgoing call to the SIP address of the number's digits and runs _callEnded
		/// when the call ends. Before a login, or for a number without digits, it shows the
		/// call-failed alert and returns false.
		/// </summary>
		public bool Call (string _number, Action _callEnded)
		{
			var digits = Regex.Replace (_number ?? "", @"[^\d]", "");
			if (state != PlivoEndpointState.Registered || digits.Length == 0) {
				MyAlerts.ThrowCallFailedAlert ();
				return false;
			}
			callEndedAction = _callEnded;
			outgoing = new PlivoOutgoingCall (endpoint);
			outgoing.Call ("sip:" + digits + "@" + SIP_DOMAIN);
			return true;
		}

		private void EndCall ()
		{
			var action = callEndedAction;
			callEndedAction = null;
			if (action != null)
				action ();
		}

		// -(void) login: (NSString *) username AndPassword: (NSString *) password;
		[Export ("login:AndPassword:")]
		public virtual void Login (string username, string password)
		{
			endpoint.Login (username, password);
		}
		
		// -(void) logout;
		[Export ("logout")]
		public virtual void Logout ()
		{
			endpoint.Logout ();
			state = PlivoEndpointState.UnRegistered;
		}
		
		// -(void) keepAlive;
		[Export ("keepAlive")]
		public virtual void KeepAlive ()
		{
		}
		
		// @property (nonatomic, assign) id<PlivoEndpointDelegate> delegate;
		public virtual NSObject Delegate {
			// Assign semantics means the native side does not retain the delegate, so the managed
			// caller must keep the delegate object alive for as long as the endpoint may call it.
			[Export ("setDelegate:", ArgumentSemantic.Assign)]
			set {
			}
		}
		
		// @property (nonatomic, retain) PlivoAccId * accId;
		public virtual PlivoAccId AccId {
			// The accId property is declared retain, so the native setter keeps its own reference
			// to the assigned object, unlike the delegate.
			[Export ("setAccId:")]
			set {
			}
		}
		
		// -(void) onLoginNotification;
		[Export ("onLoginNotification")]
		public virtual void OnLoginNotification ()
		{
		}
		
		// -(void) onLoginFailedNotification;
		[Export ("onLoginFailedNotification")]
		public virtual void OnLoginFailedNotification ()
		{
		}
		
		// -(void) onIncomingDigitNotification: (NSString *) digit;
		[Export ("onIncomingDigitNotification:")]
		public virtual void OnIncomingDigitNotification (string digit)
		{
		}
		
		// -(void) onOutgoingCallRingingNotification: (PlivoOutgoing *) outgoing;
		[Export ("onOutgoingCallRingingNotification:")]
		public virtual void OnOutgoingCallRingingNotification (PlivoOutgoing outgoing)
		{
		}
		
		// -(void) onOutgoingCallAnsweredNotification: (PlivoOutgoing *) outgoing;
		[Export ("onOutgoingCallAnsweredNotification:")]
		public virtual void OnOutgoingCallAnsweredNotification (PlivoOutgoing outgoing)
		{
		}
		
		// -(void) onOutgoingCallRejectedNotification: (PlivoOutgoing *) outgoing;
		[Export ("onOutgoingCallRejectedNotification:")]
		public virtual void OnOutgoingCallRejectedNotification (PlivoOutgoing outgoing)
		{
		}
		
		// -(void) onOutgoingCallHangupNotification: (PlivoOutgoing *) outgoing;
		[Export ("onOutgoingCallHangupNotification:")]
		public virtual void OnOutgoingCallHangupNotification (PlivoOutgoing outgoing)
		{
		}
		
		// -(void) onOutgoingCallInvalidNotification: (PlivoOutgoing *) outgoing;
		[Export ("onOutgoingCallInvalidNotification:")]
		public virtual void OnOutgoingCallInvalidNotification (PlivoOutgoing outgoing)
		{
		}
		
		// -(void) onIncomingCallNotification: (PlivoIncoming *) incoming;
		[Export ("onIncomingCallNotification:")]
		public virtual void OnIncomingCallNotification (PlivoIncoming incoming)
		{
		}
		
		// -(void) onIncomingCallHangupNotification: (PlivoIncoming *) incoming;
		[Export ("onIncomingCallHangupNotification:")]
		public virtual void OnIncomingCallHangupNotification (PlivoIncoming incoming)
		{
		}
		
		// -(void) onIncomingCallRejectedNotification: (PlivoIncoming *) incoming;
		[Export ("onIncomingCallRejectedNotification:")]
		public virtual void OnIncomingCallRejectedNotification (PlivoIncoming incoming)
		{
		}
		
		/// <summary>
		/// Only forwards to the base class, which releases the native handle; the delegate is not
		/// cleared here, so a caller that drops the delegate first leaves the endpoint holding an
		/// unretained reference.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// With no base call, the handle held by NSObject would not be released.
			base.Dispose (disposing);
		}
	}
}
