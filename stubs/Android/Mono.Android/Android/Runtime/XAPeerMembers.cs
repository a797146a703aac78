// Stand-in for Mono.Android's Android.Runtime.XAPeerMembers (Android host; see README "Stand-ins").
using System;
using Java.Interop;

namespace Android.Runtime {
	public class XAPeerMembers : JniPeerMembers {
		public XAPeerMembers (string jniPeerTypeName, Type managedPeerType) : base (jniPeerTypeName, managedPeerType) {}
	}
}
