/*
 * Declares P/Invoke entry points into the Objective-C runtime for sending messages whose return
 * value or single argument is a PlivoAccId or PlivoCallId. Each getter and setter shape comes in a
 * plain form and a Super form, and each getter also has a _stret form that writes the struct
 * through an out parameter instead of returning it.
 */
using System;
using MonoTouch.ObjCRuntime;
using MonoTouch.Foundation;
using System.Runtime.InteropServices;
using torlaTia.iOS.PlivoSharp;

namespace ApiDefinition {
	public class Messaging {

		/// <summary>
		/// Holds the assembly containing this code, captured once during type initialization.
		/// </summary>
		internal static System.Reflection.Assembly this_assembly = System.Reflection.Assembly.GetExecutingAssembly ();
		
		/// <summary>
		/// Absolute path of the system Objective-C runtime library that every declaration below
		/// binds to.
		/// </summary>
		const string LIBOBJC_DYLIB = "/usr/lib/libobjc.dylib";
		
		/// <summary>
		/// In the _stret form the runtime writes the returned struct into retval rather than
		/// returning it, so the caller must choose the form that matches the platform's
		/// struct-return convention.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend_stret")]
		public extern static void PlivoAccId_objc_msgSend_stret  (out PlivoAccId retval, IntPtr receiver, IntPtr selector);
		
		/// <summary>
		/// Super forms take a pointer to an objc_super structure as the receiver, so method lookup
		/// starts at the superclass named there.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper_stret")]
		public extern static void PlivoAccId_objc_msgSendSuper_stret  (out PlivoAccId retval,IntPtr receiver, IntPtr selector);
	
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static PlivoAccId PlivoAccId_objc_msgSend  (IntPtr receiver, IntPtr selector);
		
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static PlivoAccId PlivoAccId_objc_msgSendSuper  (IntPtr receiver, IntPtr selector);
		
		/// <summary>
		/// Setter shape: sends a one-argument message that passes the struct by value, with no
		/// return value.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_PlivoAccId  (IntPtr receiver, IntPtr selector, PlivoAccId arg1);
		
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_PlivoAccId  (IntPtr receiver, IntPtr selector, PlivoAccId arg1);
	
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend_stret")]
		public extern static void PlivoCallId_objc_msgSend_stret  (out PlivoCallId retval, IntPtr receiver, IntPtr selector);
		
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper_stret")]
		public extern static void PlivoCallId_objc_msgSendSuper_stret  (out PlivoCallId retval,IntPtr receiver, IntPtr selector);
	
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static PlivoCallId PlivoCallId_objc_msgSend  (IntPtr receiver, IntPtr selector);
		
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static PlivoCallId PlivoCallId_objc_msgSendSuper  (IntPtr receiver, IntPtr selector);
		
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_PlivoCallId  (IntPtr receiver, IntPtr selector, PlivoCallId arg1);
		
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_PlivoCallId  (IntPtr receiver, IntPtr selector, PlivoCallId arg1);

	}
}
