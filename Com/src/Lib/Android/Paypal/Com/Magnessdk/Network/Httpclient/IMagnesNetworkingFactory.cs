/*
 * Binds a Java factory interface whose one method takes a java.lang.String and returns an
 * IMagnesNetworking. Like that interface, it qualifies Register with global:: because Lib.Android
 * would shadow Android here.
 */
using System;
using Android.Runtime;

namespace Lib.Android.Paypal.Com.Magnessdk.Network.Httpclient {
	[global::Android.Runtime.Register ("lib/android/paypal/com/magnessdk/network/httpclient/MagnesNetworkingFactory", "", "Lib.Android.Paypal.Com.Magnessdk.Network.Httpclient.IMagnesNetworkingFactoryInvoker")]
	public partial interface IMagnesNetworkingFactory : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		/// <summary>
		/// The return type in the descriptor is the MagnesNetworking Java interface, surfaced as
		/// the managed IMagnesNetworking binding.
		/// </summary>
		[global::Android.Runtime.Register ("createHttpClient", "(Ljava/lang/String;)Llib/android/paypal/com/magnessdk/network/httpclient/MagnesNetworking;", "GetCreateHttpClient_Ljava_lang_String_Handler:Lib.Android.Paypal.Com.Magnessdk.Network.Httpclient.IMagnesNetworkingFactoryInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		global::Lib.Android.Paypal.Com.Magnessdk.Network.Httpclient.IMagnesNetworking CreateHttpClient (string p0);

	}
}
