// Binding of kotlinx.serialization.json's Json, JsonElement, JsonObject, JsonArray and JsonNull (calls into Java go through stubs/Android).
using System;
using Android.Runtime;

namespace Kotlinx.Serialization.Json {
	[Register ("kotlinx/serialization/json/Json", DoNotGenerateAcw=true)]
	public abstract partial class Json : global::Java.Lang.Object {
		/// <summary>
		/// Json is abstract here and only wraps a Java reference; no managed constructor creates a
		/// Json instance.
		/// </summary>
		protected Json (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[Register ("kotlinx/serialization/json/JsonElement", DoNotGenerateAcw=true)]
	public abstract partial class JsonElement : global::Java.Lang.Object {
		protected JsonElement (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[Register ("kotlinx/serialization/json/JsonObject", DoNotGenerateAcw=true)]
	public sealed partial class JsonObject : global::Kotlinx.Serialization.Json.JsonElement {
		/// <summary>
		/// The constructor is internal on a sealed class, so a JsonObject only comes from a Java
		/// reference wrapped inside this assembly.
		/// </summary>
		internal JsonObject (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[Register ("kotlinx/serialization/json/JsonArray", DoNotGenerateAcw=true)]
	public sealed partial class JsonArray : global::Kotlinx.Serialization.Json.JsonElement {
		internal JsonArray (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[Register ("kotlinx/serialization/json/JsonNull", DoNotGenerateAcw=true)]
	public sealed partial class JsonNull : global::Kotlinx.Serialization.Json.JsonPrimitive {
		/// <summary>
		/// Member table keyed by the Java class name and the managed type; every JNI lookup below
		/// resolves through it, so the name must match the Java class exactly.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/json/JsonNull", typeof (JsonNull));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports JsonNull as the managed peer type, which the runtime compares with an object's
		/// actual type to tell this exact class from a managed subclass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal JsonNull (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		public override unsafe string Content {
			[Register ("getContent", "()Ljava/lang/String;", "")]
			get {
				// A nonvirtual call always runs JsonNull's own Java getContent, which fits because
				// the class is sealed.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("getContent.()Ljava/lang/String;", this, null);
				// With TransferLocalRef, GetString copies the Java string into a managed one and
				// then releases the local reference.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Uses the same nonvirtual pattern as Content; the boolean result comes back directly, so
		/// there is no reference to release.
		/// </summary>
		public override unsafe bool IsString {
			[Register ("isString", "()Z", "")]
			get { return _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("isString.()Z", this, null); }
		}
	}
}
