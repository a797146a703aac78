/*
 * Gives managed code read-only access to a Java JsonConfiguration, whose option names match those
 * of JsonBuilder. An instance either wraps an existing Java reference or comes from the public
 * parameterless constructor, which makes a Java object with its no-argument constructor. Every
 * property is a getter only and forwards to the matching Java accessor through the shared _members
 * table, so options can be read but not changed from here.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Json {

	/// <java-name>
	///     kotlinx/serialization/json/JsonConfiguration
	/// </java-name>
	[global::Android.Runtime.Register ("kotlinx/serialization/json/JsonConfiguration", DoNotGenerateAcw=true)]
	public sealed unsafe partial class JsonConfiguration : global::Java.Lang.Object {
		/// <summary>
		/// Raw JNI handle of the bound Java class, read from the shared table.
		/// </summary>
		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Hands the Java.Lang.Object base the table that the constructor and the getters use.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when an existing Java configuration is wrapped; transfer decides whether this peer
		/// releases the reference.
		/// </summary>
		internal JsonConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Resolved once per type; the constructor and each getter look up their Java members here
		/// by "name.signature".
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/json/JsonConfiguration", typeof (JsonConfiguration));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonConfiguration']/constructor[@name='JsonConfiguration' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe JsonConfiguration () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already present, the peer is already bound to a Java object and no
			// new one is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passes the runtime type of this peer. "()V" selects the no-argument Java
				// constructor.
				JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				// The handle must be bound before FinishCreateInstance so that call acts on this
				// peer. TransferLocalRef lets the peer take over the local reference.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes construction with the no-argument constructor; there are no arguments,
				// hence null.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Read-only view of the Java flag. There is no setter, so the value is whatever the Java
		/// configuration holds.
		/// </summary>
		public bool AllowSpecialFloatingPointValues {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonConfiguration']/method[@name='getAllowSpecialFloatingPointValues' and count(parameter)=0]"
			[Register ("getAllowSpecialFloatingPointValues", "()Z", "")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("getAllowSpecialFloatingPointValues.()Z", this, null);
					return __rm;
				} finally {
				}
			}
		}

		public bool AllowStructuredMapKeys {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonConfiguration']/method[@name='getAllowStructuredMapKeys' and count(parameter)=0]"
			[Register ("getAllowStructuredMapKeys", "()Z", "")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("getAllowStructuredMapKeys.()Z", this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Converts the Java string into a managed copy and releases its local reference on every
		/// read.
		/// </summary>
		public string ClassDiscriminator {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonConfiguration']/method[@name='getClassDiscriminator' and count(parameter)=0]"
			[Register ("getClassDiscriminator", "()Ljava/lang/String;", "")]
			get {
				try {
					JniObjectReference __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("getClassDiscriminator.()Ljava/lang/String;", this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Forwards to getCoerceInputValues with a nonvirtual call and no arguments.
		/// </summary>
		public bool CoerceInputValues {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonConfiguration']/method[@name='getCoerceInputValues' and count(parameter)=0]"
			[Register ("getCoerceInputValues", "()Z", "")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("getCoerceInputValues.()Z", this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Calls getEncodeDefaults on every read; the result is never cached.
		/// </summary>
		public bool EncodeDefaults {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonConfiguration']/method[@name='getEncodeDefaults' and count(parameter)=0]"
			[Register ("getEncodeDefaults", "()Z", "")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("getEncodeDefaults.()Z", this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Read-only counterpart of the JsonBuilder option of the same name; it reads through
		/// getExplicitNulls.
		/// </summary>
		public bool ExplicitNulls {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonConfiguration']/method[@name='getExplicitNulls' and count(parameter)=0]"
			[Register ("getExplicitNulls", "()Z", "")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("getExplicitNulls.()Z", this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Reads getIgnoreUnknownKeys through one JNI boolean call.
		/// </summary>
		public bool IgnoreUnknownKeys {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonConfiguration']/method[@name='getIgnoreUnknownKeys' and count(parameter)=0]"
			[Register ("getIgnoreUnknownKeys", "()Z", "")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("getIgnoreUnknownKeys.()Z", this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Named IsLenient here, whereas JsonBuilder exposes the same isLenient accessor as
		/// Lenient.
		/// </summary>
		public bool IsLenient {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonConfiguration']/method[@name='isLenient' and count(parameter)=0]"
			[Register ("isLenient", "()Z", "")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("isLenient.()Z", this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// A separate flag from PrettyPrintIndent; each is read through its own Java getter.
		/// </summary>
		public bool PrettyPrint {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonConfiguration']/method[@name='getPrettyPrint' and count(parameter)=0]"
			[Register ("getPrettyPrint", "()Z", "")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("getPrettyPrint.()Z", this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Read through getPrettyPrintIndent on each access, with the same string conversion as
		/// ClassDiscriminator.
		/// </summary>
		public string PrettyPrintIndent {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonConfiguration']/method[@name='getPrettyPrintIndent' and count(parameter)=0]"
			[Register ("getPrettyPrintIndent", "()Ljava/lang/String;", "")]
			get {
				try {
					JniObjectReference __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("getPrettyPrintIndent.()Ljava/lang/String;", this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Forwards to getUseAlternativeNames and returns the Java boolean unchanged.
		/// </summary>
		public bool UseAlternativeNames {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonConfiguration']/method[@name='getUseAlternativeNames' and count(parameter)=0]"
			[Register ("getUseAlternativeNames", "()Z", "")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("getUseAlternativeNames.()Z", this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Like every getter in this class, this uses a nonvirtual call, so the Java method of this
		/// exact class runs.
		/// </summary>
		public bool UseArrayPolymorphism {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonConfiguration']/method[@name='getUseArrayPolymorphism' and count(parameter)=0]"
			[Register ("getUseArrayPolymorphism", "()Z", "")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("getUseArrayPolymorphism.()Z", this, null);
					return __rm;
				} finally {
				}
			}
		}
	}
}
