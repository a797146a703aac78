// Stand-in for Java.Interop's IJavaPeerable (Android host; see README "Stand-ins").
using System;

namespace Java.Interop {
	public interface IJavaPeerable : IDisposable {
		JniPeerMembers JniPeerMembers { get; }
	}
}
