using System;

using MonoTouch.Foundation;
using MonoTouch.ObjCRuntime;
using MonoTouch.UIKit;

namespace torlaTia.iOS.PlivoSharp {
	// @interface PlivoEndpoint : NSObject
	[Register ("PlivoEndpoint", true)]
	public class PlivoEndpoint : NSObject {
		// -(void) login: (NSString *) username AndPassword: (NSString *) password;
		[Export ("login:AndPassword:")]
		public virtual void Login (string username, string password)
		{
		}
		
		// -(void) logout;
		[Export ("logout")]
		public virtual void Logout ()
		{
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
