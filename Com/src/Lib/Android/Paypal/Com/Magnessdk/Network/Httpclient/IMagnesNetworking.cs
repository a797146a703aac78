/*
 * Binds a Java networking interface with a string property, a method taking a byte array and
 * returning an int, a method returning a byte array, and setters for a header map and an
 * android.net.Uri. Inside the Lib.Android namespace the name Android would resolve to Lib.Android,
 * so every attribute is written as global::Android.Runtime.Register.
 */
using System;
using System.Collections.Generic;

using Android.Runtime;

namespace Lib.Android.Paypal.Com.Magnessdk.Network.Httpclient {
	[global::Android.Runtime.Register ("lib/android/paypal/com/magnessdk/network/httpclient/MagnesNetworking", "", "Lib.Android.Paypal.Com.Magnessdk.Network.Httpclient.IMagnesNetworkingInvoker")]
	public partial interface IMagnesNetworking : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		/// <summary>
		/// The getter is bound to Java getPayPalDebugId with descriptor ()Ljava/lang/String;, so a
		/// Java bean getter surfaces as a read-only C# property.
		/// </summary>
		string PayPalDebugId { [global::Android.Runtime.Register ("getPayPalDebugId", "()Ljava/lang/String;", "GetGetPayPalDebugIdHandler:Lib.Android.Paypal.Com.Magnessdk.Network.Httpclient.IMagnesNetworkingInvoker, Ralranor.App.Module.BraintreeBinding.Droid")] get; }

		[global::Android.Runtime.Register ("execute", "([B)I", "GetExecute_arrayBHandler:Lib.Android.Paypal.Com.Magnessdk.Network.Httpclient.IMagnesNetworkingInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		int Execute (byte[] p0);

		[global::Android.Runtime.Register ("getResponseContent", "()[B", "GetGetResponseContentHandler:Lib.Android.Paypal.Com.Magnessdk.Network.Httpclient.IMagnesNetworkingInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		byte[] GetResponseContent ();

		/// <summary>
		/// The java.util.Map is exposed as IDictionary&lt;string, string&gt;, so keys and values
		/// are handled as strings on the managed side.
		/// </summary>
		[global::Android.Runtime.Register ("setHeader", "(Ljava/util/Map;)V", "GetSetHeader_Ljava_util_Map_Handler:Lib.Android.Paypal.Com.Magnessdk.Network.Httpclient.IMagnesNetworkingInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		void SetHeader (IDictionary<string, string> p0);

		[global::Android.Runtime.Register ("setUri", "(Landroid/net/Uri;)V", "GetSetUri_Landroid_net_Uri_Handler:Lib.Android.Paypal.Com.Magnessdk.Network.Httpclient.IMagnesNetworkingInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		void SetUri (global::Android.Net.Uri p0);

	}
}
