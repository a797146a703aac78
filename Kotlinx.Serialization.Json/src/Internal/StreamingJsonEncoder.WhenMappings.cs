/*
 * Binds the nested Java class StreamingJsonEncoder$WhenMappings to a managed wrapper with no Java
 * members of its own. It supplies the JNI class handle, the peer member table built once in
 * _members, and a constructor that wraps an existing Java reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Json.Internal;

public partial class StreamingJsonEncoder
{
	// Metadata.xml XPath class reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='StreamingJsonEncoder.WhenMappings']"
	[Register ("kotlinx/serialization/json/internal/StreamingJsonEncoder$WhenMappings", DoNotGenerateAcw=true)]
	public sealed partial class WhenMappings : global::Java.Lang.Object
	{

		internal static new IntPtr class_ref {
			get {
				// The class handle comes from the shared _members table, which resolves the class
				// by its JNI name.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {return _members;}
		}

		[global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMembers (global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicParameterlessConstructor)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMembers (global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicParameterlessConstructor)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Wraps a reference Java already holds; transfer decides whether this wrapper takes over
		/// releasing it.
		/// </summary>
		internal WhenMappings (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/json/internal/StreamingJsonEncoder$WhenMappings", typeof (WhenMappings));
	}

}
