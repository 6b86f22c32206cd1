using System;
using MonoTouch.Foundation;
using MonoTouch.UIKit;
using MonoTouch.ObjCRuntime;
using ApiDefinition;
 
namespace torlaTia.iOS.PlivoSharp
{
	// typedef NS_ENUM (NSInteger, PlivoEndpointState)
	public enum PlivoEndpointState : int
	{
		/// <summary>
		/// Values run from 0 in declaration order and must stay in the same order as the native
		/// NS_ENUM, because the raw integer is what crosses into native code. Reordering or
		/// inserting members silently changes every meaning after that point.
		/// </summary>
		UnRegistered,
		Registered,
	}
	
	// typedef NS_ENUM (NSInteger, PlivoCallState)
	public enum PlivoCallState : int
	{
		/// <summary>
		/// Marshalled as the native integer: Dialing is 0 and Terminated is 3. Keep this order
		/// identical to the native declaration and add nothing in between.
		/// </summary>
		Dialing,
		Ringing,
		Ongoing,
		Terminated,
	}
	
	// @interface PlivoIncoming : NSObject
	[BaseType (typeof(NSObject))]
	public interface PlivoIncoming
	{
		// @property (assign, nonatomic) PlivoCallId callId;
		[Export ("setCallId:")]
		PlivoCallId CallId { set; }

		// @property (assign, nonatomic) PlivoAccId accId;
		[Export ("setAccId:")]
		PlivoAccId AccId { set; }

		// @property (copy, nonatomic) NSString * fromContact;
		[Export ("setFromContact:")]
		string FromContact { set; }

		// @property (copy, nonatomic) NSString * toContact;
		[Export ("setToContact:")]
		string ToContact { set; }

		// @property (assign, nonatomic) PlivoCallState state;
		[Export ("setState:")]
		PlivoCallState State { set; }

		// @property (copy, nonatomic) NSDictionary * extraHeaders;
		[Export ("setExtraHeaders:")]
		NSDictionary ExtraHeaders { set; }

		// -(void)answer;
		[Export ("answer")]
		void Answer ();

		// -(void)hangup;
		[Export ("hangup")]
		void Hangup ();

		// -(void)mute;
		[Export ("mute")]
		void Mute ();

		// -(void)reject;
		[Export ("reject")]
		void Reject ();

		// -(void)sendDigits:(NSString *)digits;
		[Export ("sendDigits:")]
		void SendDigits (string digits);

		// -(void)unmute;
		[Export ("unmute")]
		void Unmute ();
	}
	
	// @interface PlivoOutgoing : NSObject
	[BaseType (typeof(NSObject))]
	public interface PlivoOutgoing
	{
		// @property (assign, nonatomic) PlivoCallId callId;
		[Export ("setCallId:")]
		PlivoCallId CallId { set; }

		// @property (assign, nonatomic) PlivoAccId accId;
		[Export ("setAccId:")]
		PlivoAccId AccId { set; }

		// @property (assign, nonatomic) PlivoCallState state;
		[Export ("setState:")]
		PlivoCallState State { set; }

		// -(void)call:(NSString *)sipURI;
		[Export ("call:")]
		void Call (string sipURI);

		// -(void)call:(NSString *)sipURI headers:(NSDictionary *)headers;
		[Export ("call:headers:")]
		void Call (string sipURI, NSDictionary headers);

		// -(void)disconnect;
		[Export ("disconnect")]
		void Disconnect ();

		// -(void)mute;
		[Export ("mute")]
		void Mute ();

		// -(void)sendDigits:(NSString *)digits;
		[Export ("sendDigits:")]
		void SendDigits (string digits);

		// -(void)unmute;
		[Export ("unmute")]
		void Unmute ();
	}
	
	// @interface PlivoCall : NSObject
	[BaseType (typeof(NSObject))]
	[DisableDefaultCtor]
	interface PlivoCall
	{
	}
	
	// @protocol PlivoRestDelegate
	[BaseType (typeof(NSObject)), Model]
	interface PlivoRestDelegate
	{
		// @required -(void)successWithResponse:(NSDictionary *)response andIdentifier:(NSString *)identifier;
		[Export ("successWithResponse:andIdentifier:")]
		void AndIdentifier (NSDictionary response, string identifier);

		// @required -(void)failureWithError:(NSError *)error andIdentifier:(NSString *)identifier;
		[Export ("failureWithError:andIdentifier:")]
		void AndIdentifier (NSError error, string identifier);
	}
	
	// @interface PlivoRest : NSObject
	[BaseType (typeof(NSObject))]
	interface PlivoRest
	{
		// @property (assign, nonatomic) id<PlivoRestDelegate> delegate;
		[Export ("setDelegate:", ArgumentSemantic.Assign)]
		NSObject Delegate { set; }

		// -(void)account;
		[Export ("account")]
		void Account ();

		// -(void)accountUpdate:(NSDictionary *)parameters;
		[Export ("accountUpdate:")]
		void AccountUpdate (NSDictionary parameters);

		// -(void)application;
		[Export ("application")]
		void Application ();

		// -(void)application:(NSString *)appID;
		[Export ("application:")]
		void Application (string appID);

		// -(void)applicationCreate:(NSDictionary *)parameters;
		[Export ("applicationCreate:")]
		void ApplicationCreate (NSDictionary parameters);

		// -(void)applicationDelete:(NSString *)appID;
		[Export ("applicationDelete:")]
		void ApplicationDelete (string appID);

		// -(void)applicationUpdate:(NSString *)appID withParams:(NSDictionary *)parameters;
		[Export ("applicationUpdate:withParams:")]
		void ApplicationUpdate (string appID, NSDictionary parameters);

		// -(void)callDetail:(NSString *)callUUID;
		[Export ("callDetail:")]
		void CallDetail (string callUUID);

		// -(void)callDetail:(NSString *)callUUID withParams:(NSDictionary *)parameters;
		[Export ("callDetail:withParams:")]
		void CallDetail (string callUUID, NSDictionary parameters);

		// -(void)callDetails;
		[Export ("callDetails")]
		void CallDetails ();

		// -(void)callDetails:(NSDictionary *)parameters;
		[Export ("callDetails:")]
		void CallDetails (NSDictionary parameters);

		// -(void)callHangup:(NSString *)callUUID;
		[Export ("callHangup:")]
		void CallHangup (string callUUID);

		// -(void)callLiveDetail:(NSString *)callUUID;
		[Export ("callLiveDetail:")]
		void CallLiveDetail (string callUUID);

		// -(void)callLiveDetails;
		[Export ("callLiveDetails")]
		void CallLiveDetails ();

		// -(void)callOutbound:(NSDictionary *)parameters;
		[Export ("callOutbound:")]
		void CallOutbound (NSDictionary parameters);

		// -(void)callPlay:(NSString *)callUUID andUrl:(NSString *)url;
		[Export ("callPlay:andUrl:")]
		void CallPlay (string callUUID, string url);

		// -(void)callPlay:(NSString *)callUUID andUrl:(NSString *)url withParams:(NSDictionary *)parameters;
		[Export ("callPlay:andUrl:withParams:")]
		void CallPlay (string callUUID, string url, NSDictionary parameters);

		// -(void)callPlayStop:(NSString *)callUUID;
		[Export ("callPlayStop:")]
		void CallPlayStop (string callUUID);

		// -(void)callPlayStop:(NSString *)callUUID withParams:(NSDictionary *)parameters;
		[Export ("callPlayStop:withParams:")]
		void CallPlayStop (string callUUID, NSDictionary parameters);

		// -(void)callRecord:(NSString *)callUUID;
		[Export ("callRecord:")]
		void CallRecord (string callUUID);

		// -(void)callRecord:(NSString *)callUUID withParams:(NSDictionary *)parameters;
		[Export ("callRecord:withParams:")]
		void CallRecord (string callUUID, NSDictionary parameters);

		// -(void)callRecordStop:(NSString *)callUUID;
		[Export ("callRecordStop:")]
		void CallRecordStop (string callUUID);

		// -(void)callRecordStop:(NSString *)callUUID withParams:(NSDictionary *)parameters;
		[Export ("callRecordStop:withParams:")]
		void CallRecordStop (string callUUID, NSDictionary parameters);

		// -(void)callSpeak:(NSString *)callUUID andText:(NSString *)text;
		[Export ("callSpeak:andText:")]
		void CallSpeak (string callUUID, string text);

		// -(void)callSpeak:(NSString *)callUUID andText:(NSString *)text withParams:(NSDictionary *)parameters;
		[Export ("callSpeak:andText:withParams:")]
		void CallSpeak (string callUUID, string text, NSDictionary parameters);

		// -(void)callSpeakStop:(NSString *)callUUID;
		[Export ("callSpeakStop:")]
		void CallSpeakStop (string callUUID);

		// -(void)callSpeakStop:(NSString *)callUUID withParams:(NSDictionary *)parameters;
		[Export ("callSpeakStop:withParams:")]
		void CallSpeakStop (string callUUID, NSDictionary parameters);

		// -(void)callTransfer:(NSString *)callUUID;
		[Export ("callTransfer:")]
		void CallTransfer (string callUUID);

		// -(void)callTransfer:(NSString *)callUUID withParams:(NSDictionary *)parameters;
		[Export ("callTransfer:withParams:")]
		void CallTransfer (string callUUID, NSDictionary parameters);

		// -(void)cancelRequest:(NSString *)requestUUID;
		[Export ("cancelRequest:")]
		void CancelRequest (string requestUUID);

		// -(void)cancelRequest:(NSString *)requestUUID withParams:(NSString *)parameters;
		[Export ("cancelRequest:withParams:")]
		void CancelRequest (string requestUUID, string parameters);

		// -(void)conference;
		[Export ("conference")]
		void Conference ();

		// -(void)conference:(NSString *)conferenceName;
		[Export ("conference:")]
		void Conference (string conferenceName);

		// -(void)conferenceDeafMember:(NSString *)conferenceName andMemberID:(NSString *)memberID;
		[Export ("conferenceDeafMember:andMemberID:")]
		void ConferenceDeafMember (string conferenceName, string memberID);

		// -(void)conferenceHangup;
		[Export ("conferenceHangup")]
		void ConferenceHangup ();

		// -(void)conferenceHangup:(NSString *)conferenceName;
		[Export ("conferenceHangup:")]
		void ConferenceHangup (string conferenceName);

		// -(void)conferenceHangupMember:(NSString *)conferenceName andMemberID:(NSString *)memberID;
		[Export ("conferenceHangupMember:andMemberID:")]
		void ConferenceHangupMember (string conferenceName, string memberID);

		// -(void)conferenceKickMember:(NSString *)conferenceName andMemberID:(NSString *)memberID;
		[Export ("conferenceKickMember:andMemberID:")]
		void ConferenceKickMember (string conferenceName, string memberID);

		// -(void)conferenceMuteMember:(NSString *)conferenceName andMemberID:(NSString *)memberID;
		[Export ("conferenceMuteMember:andMemberID:")]
		void ConferenceMuteMember (string conferenceName, string memberID);

		// -(void)conferencePlaySound:(NSString *)conferenceName andMemberID:(NSString *)memberID withParams:(NSDictionary *)parameters;
		[Export ("conferencePlaySound:andMemberID:withParams:")]
		void ConferencePlaySound (string conferenceName, string memberID, NSDictionary parameters);

		// -(void)conferencePlaySpeak:(NSString *)conferenceName andMemberID:(NSString *)memberID andText:(NSString *)text withParams:(NSDictionary *)parameters;
		[Export ("conferencePlaySpeak:andMemberID:andText:withParams:")]
		void ConferencePlaySpeak (string conferenceName, string memberID, string text, NSDictionary parameters);

		// -(void)conferenceRecordStart:(NSString *)conferenceName;
		[Export ("conferenceRecordStart:")]
		void ConferenceRecordStart (string conferenceName);

		// -(void)conferenceRecordStart:(NSString *)conferenceName withParams:(NSDictionary *)parameters;
		[Export ("conferenceRecordStart:withParams:")]
		void ConferenceRecordStart (string conferenceName, NSDictionary parameters);

		// -(void)conferenceRecordStop:(NSString *)conferenceName;
		[Export ("conferenceRecordStop:")]
		void ConferenceRecordStop (string conferenceName);

		// -(void)conferenceRecordStop:(NSString *)conferenceName withParams:(NSDictionary *)parameters;
		[Export ("conferenceRecordStop:withParams:")]
		void ConferenceRecordStop (string conferenceName, NSDictionary parameters);

		// -(void)conferenceStopSound:(NSString *)conferenceName andMemberID:(NSString *)memberID;
		[Export ("conferenceStopSound:andMemberID:")]
		void ConferenceStopSound (string conferenceName, string memberID);

		// -(void)conferenceStopSpeak:(NSString *)conferenceName andMemberID:(NSString *)memberID;
		[Export ("conferenceStopSpeak:andMemberID:")]
		void ConferenceStopSpeak (string conferenceName, string memberID);

		// -(void)conferenceUndeafMember:(NSString *)conferenceName andMemberID:(NSString *)memberID;
		[Export ("conferenceUndeafMember:andMemberID:")]
		void ConferenceUndeafMember (string conferenceName, string memberID);

		// -(void)conferenceUnmuteMember:(NSString *)conferenceName andMemberID:(NSString *)memberID;
		[Export ("conferenceUnmuteMember:andMemberID:")]
		void ConferenceUnmuteMember (string conferenceName, string memberID);

		// -(void)dtmfSend:(NSString *)callUUID andDigits:(NSString *)digits;
		[Export ("dtmfSend:andDigits:")]
		void DtmfSend (string callUUID, string digits);

		// -(void)dtmfSend:(NSString *)callUUID andDigits:(NSString *)digits withParams:(NSString *)parameters;
		[Export ("dtmfSend:andDigits:withParams:")]
		void DtmfSend (string callUUID, string digits, string parameters);

		// -(void)endpoint;
		[Export ("endpoint")]
		void Endpoint ();

		// -(void)endpoint:(NSString *)endpointID;
		[Export ("endpoint:")]
		void Endpoint (string endpointID);

		// -(void)endpoint:(NSString *)endpointID withParams:(NSDictionary *)parameters;
		[Export ("endpoint:withParams:")]
		void Endpoint (string endpointID, NSDictionary parameters);

		// -(void)endpointCreate:(NSDictionary *)parameters;
		[Export ("endpointCreate:")]
		void EndpointCreate (NSDictionary parameters);

		// -(void)endpointDelete:(NSString *)endpointID;
		[Export ("endpointDelete:")]
		void EndpointDelete (string endpointID);

		// -(void)endpointDelete:(NSString *)endpointID withParams:(NSDictionary *)parameters;
		[Export ("endpointDelete:withParams:")]
		void EndpointDelete (string endpointID, NSDictionary parameters);

		// -(void)endpointUpdate:(NSString *)endpointID withParams:(NSDictionary *)parameters;
		[Export ("endpointUpdate:withParams:")]
		void EndpointUpdate (string endpointID, NSDictionary parameters);

		// -(void)messageDetails;
		[Export ("messageDetails")]
		void MessageDetails ();

		// -(void)messageDetails:(NSString *)messageUUID;
		[Export ("messageDetails:")]
		void MessageDetails (string messageUUID);

		// -(void)messageSend:(NSDictionary *)parameters;
		[Export ("messageSend:")]
		void MessageSend (NSDictionary parameters);

		// -(void)number;
		[Export ("number")]
		void Number ();

		// -(void)number:(NSString *)number;
		[Export ("number:")]
		void Number (string number);

		// -(void)numberRent:(NSString *)groupID;
		[Export ("numberRent:")]
		void NumberRent (string groupID);

		// -(void)numberRent:(NSString *)groupID withParams:(NSDictionary *)parameters;
		[Export ("numberRent:withParams:")]
		void NumberRent (string groupID, NSDictionary parameters);

		// -(void)numberSearch:(NSString *)countryISO;
		[Export ("numberSearch:")]
		void NumberSearch (string countryISO);

		// -(void)numberSearch:(NSString *)countryISO withParams:(NSDictionary *)parameters;
		[Export ("numberSearch:withParams:")]
		void NumberSearch (string countryISO, NSDictionary parameters);

		// -(void)numberUnrent:(NSString *)number;
		[Export ("numberUnrent:")]
		void NumberUnrent (string number);

		// -(void)numberUnrent:(NSString *)number withParams:(NSDictionary *)parameters;
		[Export ("numberUnrent:withParams:")]
		void NumberUnrent (string number, NSDictionary parameters);

		// -(void)numberUpdate:(NSString *)number withParams:(NSDictionary *)parameters;
		[Export ("numberUpdate:withParams:")]
		void NumberUpdate (string number, NSDictionary parameters);

		// -(void)recording:(NSString *)recordingID;
		[Export ("recording:")]
		void Recording (string recordingID);

		// -(void)recording:(NSString *)recordingID withParams:(NSDictionary *)parameters;
		[Export ("recording:withParams:")]
		void Recording (string recordingID, NSDictionary parameters);

		// -(void)recordings;
		[Export ("recordings")]
		void Recordings ();

		// -(void)recordings:(NSDictionary *)parameters;
		[Export ("recordings:")]
		void Recordings (NSDictionary parameters);

		// -(void)subaccount;
		[Export ("subaccount")]
		void Subaccount ();

		// -(void)subaccount:(NSString *)subaccountID;
		[Export ("subaccount:")]
		void Subaccount (string subaccountID);

		// -(void)subaccountCreate:(NSDictionary *)parameters;
		[Export ("subaccountCreate:")]
		void SubaccountCreate (NSDictionary parameters);

		// -(void)subaccountDelete:(NSString *)subaccountID;
		[Export ("subaccountDelete:")]
		void SubaccountDelete (string subaccountID);

		// -(void)subaccountDelete:(NSString *)subaccountID withParams:(NSDictionary *)parameters;
		[Export ("subaccountDelete:withParams:")]
		void SubaccountDelete (string subaccountID, NSDictionary parameters);

		// -(void)subaccountUpdate:(NSString *)subaccountID withParams:(NSDictionary *)parameters;
		[Export ("subaccountUpdate:withParams:")]
		void SubaccountUpdate (string subaccountID, NSDictionary parameters);
	}
}
