using MonoTouch.Foundation;
using MonoTouch.UIKit;

namespace torlaTia.iOS.PlivoSharp {
	// @interface PlivoEndpointDelegate : NSObject
	[Model]
	[Register ("PlivoEndpointDelegate", true)]
	public class PlivoEndpointDelegate : NSObject {
		// -(void) onLogin;
		[Export ("onLogin")]
		public virtual void OnLogin ()
		{
		}
		
		// -(void) onLoginFailed;
		[Export ("onLoginFailed")]
		public virtual void OnLoginFailed ()
		{
		}
		
		// -(void) onIncomingDigit: (NSString *) digit;
		[Export ("onIncomingDigit:")]
		public virtual void OnIncomingDigit (string digit)
		{
		}
		
		// -(void) onOutgoingCallRinging: (PlivoOutgoing *) call;
		[Export ("onOutgoingCallRinging:")]
		public virtual void OnOutgoingCallRinging (PlivoOutgoing call)
		{
		}
		
		// -(void) onOutgoingCallAnswered: (PlivoOutgoing *) call;
		[Export ("onOutgoingCallAnswered:")]
		public virtual void OnOutgoingCallAnswered (PlivoOutgoing call)
		{
		}
		
		// -(void) onOutgoingCallRejected: (PlivoOutgoing *) call;
		[Export ("onOutgoingCallRejected:")]
		public virtual void OnOutgoingCallRejected (PlivoOutgoing call)
		{
		}
		
		// -(void) onOutgoingCallHangup: (PlivoOutgoing *) call;
		[Export ("onOutgoingCallHangup:")]
		public virtual void OnOutgoingCallHangup (PlivoOutgoing call)
		{
		}
		
		// -(void) onOutgoingCallInvalid: (PlivoOutgoing *) call;
		[Export ("onOutgoingCallInvalid:")]
		public virtual void OnOutgoingCallInvalid (PlivoOutgoing call)
		{
		}
		
		// -(void) onIncomingCall: (PlivoIncoming *) incoming;
		[Export ("onIncomingCall:")]
		public virtual void OnIncomingCall (PlivoIncoming incoming)
		{
		}
		
		// -(void) onIncomingCallHangup: (PlivoIncoming *) incoming;
		[Export ("onIncomingCallHangup:")]
		public virtual void OnIncomingCallHangup (PlivoIncoming incoming)
		{
		}
		
		// -(void) onIncomingCallRejected: (PlivoIncoming *) incoming;
		[Export ("onIncomingCallRejected:")]
		public virtual void OnIncomingCallRejected (PlivoIncoming incoming)
		{
		}
	}
}
