/*
 * Exposes the Java class com/paypal/android/sdk/onetouch/core/PayPalOneTouchCore to managed code.
 * Every static method follows the same path: it packs its arguments into a stack-allocated
 * JniArgumentValue array and calls the Java method through the shared _members table, using a
 * "name.signature" string. It then turns the returned local reference into a managed string,
 * wrapper object or bool, and keeps its managed arguments alive until the call is over. The only
 * shared state is the static _members table.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

using Android.Runtime;
using Java.Interop;

namespace Com.Paypal.Android.Sdk.Onetouch.Core {
	[global::Android.Runtime.Register ("com/paypal/android/sdk/onetouch/core/PayPalOneTouchCore", DoNotGenerateAcw=true)]
	public class PayPalOneTouchCore : global::Java.Lang.Object {


		/// <summary>
		/// Raw JNI class handle for the Java class, read from the same cached _members table that
		/// all calls use.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object the member table for this class, so its lookups resolve
		/// against this Java type.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the base class which Java class and managed type
		/// this wrapper stands for, both taken from _members.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when wrapping an existing Java object; transfer says whether this wrapper takes
		/// over the given reference or leaves it with the caller.
		/// </summary>
		protected PayPalOneTouchCore (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Built once per process and keyed by the JNI class name; every constructor and method
		/// call below looks up its Java member here.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/paypal/android/sdk/onetouch/core/PayPalOneTouchCore", typeof (PayPalOneTouchCore));
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe PayPalOneTouchCore () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already attached to this wrapper, so
			// creating another one would leave one of the two unused.
			if (Handle != IntPtr.Zero)
				return;

			try {

				// Creates the Java object with its no-argument constructor signature "()V" and
				// adopts the returned local reference as this wrapper's handle. This must happen
				// before FinishCreateInstance, which works on this now-bound instance.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}


		[global::Android.Runtime.Register ("getClientMetadataId", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetClientMetadataId (global::Android.Content.Context context)
		{
			try {
				// One argument slot; a null context is sent as IntPtr.Zero, which Java receives as
				// null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getClientMetadataId.(Landroid/content/Context;)Ljava/lang/String;", __args);
				// TransferLocalRef lets GetString release the returned local reference after
				// copying it into a managed string.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps context reachable until the Java call has returned, so its handle stays
				// valid while Java is using it.
				GC.KeepAlive (context);
			}
		}

		[global::Android.Runtime.Register ("getClientMetadataId", "(Landroid/content/Context;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string GetClientMetadataId (global::Android.Content.Context context, string pairingId)
		{
			// NewString creates a Java string local reference that this method owns, so it must be
			// freed in the finally block.
			IntPtr native_pairingId = global::Android.Runtime.JNIEnv.NewString (pairingId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_pairingId);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getClientMetadataId.(Landroid/content/Context;Ljava/lang/String;)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs even if the Java call throws, so the local reference for pairingId is not
				// leaked.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_pairingId);
				GC.KeepAlive (context);
			}
		}

		[global::Android.Runtime.Register ("getFptiManager", "(Landroid/content/Context;)Lcom/paypal/android/sdk/onetouch/core/fpti/FptiManager;", "")]
		public static unsafe global::Com.Paypal.Android.Sdk.Onetouch.Core.Fpti.FptiManager GetFptiManager (global::Android.Content.Context context)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getFptiManager.(Landroid/content/Context;)Lcom/paypal/android/sdk/onetouch/core/fpti/FptiManager;", __args);
				// Wraps the returned handle in a managed FptiManager and takes ownership of the
				// local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Paypal.Android.Sdk.Onetouch.Core.Fpti.FptiManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (context);
			}
		}

		[global::Android.Runtime.Register ("getStartIntent", "(Landroid/content/Context;Lcom/paypal/android/sdk/onetouch/core/Request;)Lcom/paypal/android/sdk/onetouch/core/sdk/PendingRequest;", "")]
		public static unsafe global::Com.Paypal.Android.Sdk.Onetouch.Core.Sdk.PendingRequest GetStartIntent (global::Android.Content.Context context, global::Com.Paypal.Android.Sdk.Onetouch.Core.Request request)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// request is passed in the same way as context, with null becoming a Java null.
				__args [1] = new JniArgumentValue (request == null ? IntPtr.Zero : ((global::Java.Lang.Object) request).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getStartIntent.(Landroid/content/Context;Lcom/paypal/android/sdk/onetouch/core/Request;)Lcom/paypal/android/sdk/onetouch/core/sdk/PendingRequest;", __args);
				// Returns the Java PendingRequest as a managed wrapper. Despite the method name,
				// the result is not an Intent.
				return global::Java.Lang.Object.GetObject<global::Com.Paypal.Android.Sdk.Onetouch.Core.Sdk.PendingRequest> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (context);
				GC.KeepAlive (request);
			}
		}

		[global::Android.Runtime.Register ("isWalletAppInstalled", "(Landroid/content/Context;)Z", "")]
		public static unsafe bool IsWalletAppInstalled (global::Android.Content.Context context)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// A Java boolean comes back as a plain value, so there is no reference to release.
				var __rm = _members.StaticMethods.InvokeBooleanMethod ("isWalletAppInstalled.(Landroid/content/Context;)Z", __args);
				return __rm;
			} finally {
				GC.KeepAlive (context);
			}
		}

		[global::Android.Runtime.Register ("parseResponse", "(Landroid/content/Context;Lcom/paypal/android/sdk/onetouch/core/Request;Landroid/content/Intent;)Lcom/paypal/android/sdk/onetouch/core/Result;", "")]
		public static unsafe global::Com.Paypal.Android.Sdk.Onetouch.Core.Result ParseResponse (global::Android.Content.Context context, global::Com.Paypal.Android.Sdk.Onetouch.Core.Request request, global::Android.Content.Intent data)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (request == null ? IntPtr.Zero : ((global::Java.Lang.Object) request).Handle);
				// data is the Intent to be parsed; it can be null and is then sent as a Java null.
				__args [2] = new JniArgumentValue (data == null ? IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("parseResponse.(Landroid/content/Context;Lcom/paypal/android/sdk/onetouch/core/Request;Landroid/content/Intent;)Lcom/paypal/android/sdk/onetouch/core/Result;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Paypal.Android.Sdk.Onetouch.Core.Result> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (context);
				GC.KeepAlive (request);
				GC.KeepAlive (data);
			}
		}

		[global::Android.Runtime.Register ("useHardcodedConfig", "(Landroid/content/Context;Z)V", "")]
		public static unsafe void UseHardcodedConfig (global::Android.Content.Context context, bool useHardcodedConfig)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// The flag is passed by value as a JNI boolean and needs no cleanup.
				__args [1] = new JniArgumentValue (useHardcodedConfig);
				// Void call, so there is no result to convert; only context needs to be kept alive
				// afterwards.
				_members.StaticMethods.InvokeVoidMethod ("useHardcodedConfig.(Landroid/content/Context;Z)V", __args);
			} finally {
				GC.KeepAlive (context);
			}
		}

	}
}
