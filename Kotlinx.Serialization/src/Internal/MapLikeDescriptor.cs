/*
 * Wraps the Java class kotlinx/serialization/internal/MapLikeDescriptor as an abstract managed
 * peer that implements ISerialDescriptor. Calls go both ways. A managed call looks up a Java
 * method through the shared _members table, passes arguments as JNI values and turns the returned
 * reference back into a managed object. A Java call on a managed subclass goes through a Register
 * attribute to a static handler, which lazily builds a cached delegate around an n_ method; that
 * method finds the managed instance for the handle and calls its virtual member.
 * MapLikeDescriptorInvoker is a concrete subclass that can be built from an existing Java handle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Internal {
	/// <summary>
	/// DoNotGenerateAcw tells the Android build that the Java class already exists, so no Java
	/// wrapper class is made for this managed type.
	/// </summary>
	[global::Android.Runtime.Register ("kotlinx/serialization/internal/MapLikeDescriptor", DoNotGenerateAcw=true)]
	public abstract class MapLikeDescriptor : global::Java.Lang.Object, global::Kotlinx.Serialization.Descriptors.ISerialDescriptor {
		/// <summary>
		/// Keyed on the Java class name and this managed type; every JNI call in the class resolves
		/// its method ID through this object by the name-and-signature string.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/internal/MapLikeDescriptor", typeof (MapLikeDescriptor));

		/// <summary>
		/// Raw JNI handle of the Java class, read from the same peer members as ThresholdClass.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Paired with ThresholdType, this tells the runtime which Java class this managed type
		/// stands for when it chooses between virtual and non-virtual Java dispatch.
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
		/// Wraps a Java object that already exists; transfer says whether this wrapper takes over
		/// the given reference or only borrows it.
		/// </summary>
		protected MapLikeDescriptor (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;Lkotlinx/serialization/descriptors/SerialDescriptor;Lkotlinx/serialization/descriptors/SerialDescriptor;Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
		public unsafe MapLikeDescriptor (string serialName, global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? keyDescriptor, global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? valueDescriptor, global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set when the Java object came first, for example when Java
			// created the instance; returning here keeps a second Java object from being created.
			if (Handle != IntPtr.Zero)
				return;

			// Local JNI reference to a new Java string; the finally block deletes it whether or
			// not construction succeeds.
			IntPtr native_serialName = JNIEnv.NewString (serialName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_serialName);
				// A null descriptor goes to Java as a null reference. A non-null one must derive
				// from Java.Lang.Object, or this cast throws before any Java object exists.
				__args [1] = new JniArgumentValue ((keyDescriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) keyDescriptor).Handle);
				__args [2] = new JniArgumentValue ((valueDescriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) valueDescriptor).Handle);
				__args [3] = new JniArgumentValue ((_constructor_marker == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);
				// GetType() is passed so that, for a managed subclass, the Java object is created
				// for that subclass's registered Java type and not only for MapLikeDescriptor.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Lkotlinx/serialization/descriptors/SerialDescriptor;Lkotlinx/serialization/descriptors/SerialDescriptor;Lkotlin/jvm/internal/DefaultConstructorMarker;)V", GetType (), __args);
				// Binds this managed object to the new Java reference before the Java constructor
				// runs in FinishCreateInstance, so any call back into managed code during
				// construction finds this instance.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Lkotlinx/serialization/descriptors/SerialDescriptor;Lkotlinx/serialization/descriptors/SerialDescriptor;Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
			} finally {
				// Only the string reference belongs to this method; the KeepAlive calls keep the
				// argument objects from being collected while Java still uses their raw handles.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_serialName);
				GC.KeepAlive (keyDescriptor);
				GC.KeepAlive (valueDescriptor);
				GC.KeepAlive (_constructor_marker);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to getAnnotations; it is created on first request and
		/// reused afterwards.
		/// </summary>
		static Delegate? cb_getAnnotations;
#pragma warning disable 0169
		/// <summary>
		/// Reached only by name through the Register attribute on Annotations, which is why the
		/// unused-member warning is suppressed around it.
		/// </summary>
		static Delegate GetGetAnnotationsHandler ()
		{
			if (cb_getAnnotations == null)
				cb_getAnnotations = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAnnotations);
			return cb_getAnnotations;
		}

		static IntPtr n_GetAnnotations (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the caller's JNI frame owns native__this; the lookup returns
			// the managed peer bound to that Java object.
			global::Kotlinx.Serialization.Internal.MapLikeDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.MapLikeDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Copies the managed list into a Java list and returns a new local reference for Java
			// to receive.
			return JavaList<global::Java.Lang.Annotation.IAnnotation>.ToLocalJniHandle (__this.Annotations);
		}
#pragma warning restore 0169

		/// <summary>
		/// Virtual so a managed subclass can override it, with Java calls reaching the override
		/// through GetGetAnnotationsHandler.
		/// </summary>
		public virtual unsafe global::System.Collections.Generic.IList<global::Java.Lang.Annotation.IAnnotation> Annotations {
			[global::Android.Runtime.Register ("getAnnotations", "()Ljava/util/List;", "GetGetAnnotationsHandler")]
			get {
				const string __id = "getAnnotations.()Ljava/util/List;";
				try {
					// No arguments, so null is passed. On a managed subclass this still calls the
					// Java implementation and does not recurse into a managed override.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef makes the returned list wrapper own the local reference, so
					// it is released there rather than here.
					return JavaList<global::Java.Lang.Annotation.IAnnotation>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

		static Delegate? cb_getElementsCount;
#pragma warning disable 0169
		static Delegate GetGetElementsCountHandler ()
		{
			if (cb_getElementsCount == null)
				cb_getElementsCount = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetElementsCount);
			return cb_getElementsCount;
		}

		/// <summary>
		/// Primitive results such as this int go back to Java without any reference conversion.
		/// </summary>
		static int n_GetElementsCount (IntPtr jnienv, IntPtr native__this)
		{
			global::Kotlinx.Serialization.Internal.MapLikeDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.MapLikeDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ElementsCount;
		}
#pragma warning restore 0169

		public virtual unsafe int ElementsCount {
			[global::Android.Runtime.Register ("getElementsCount", "()I", "GetGetElementsCountHandler")]
			get {
				const string __id = "getElementsCount.()I";
				try {
					// The jint from Java is returned as is; this property does no checking or
					// caching of its own.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate? cb_isInline;
#pragma warning disable 0169
		static Delegate GetIsInlineHandler ()
		{
			if (cb_isInline == null)
				cb_isInline = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsInline);
			return cb_isInline;
		}

		static bool n_IsInline (IntPtr jnienv, IntPtr native__this)
		{
			global::Kotlinx.Serialization.Internal.MapLikeDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.MapLikeDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsInline;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same pattern as ElementsCount, with a Java boolean converted to bool.
		/// </summary>
		public virtual unsafe bool IsInline {
			[global::Android.Runtime.Register ("isInline", "()Z", "GetIsInlineHandler")]
			get {
				const string __id = "isInline.()Z";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate? cb_isNullable;
#pragma warning disable 0169
		static Delegate GetIsNullableHandler ()
		{
			if (cb_isNullable == null)
				cb_isNullable = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsNullable);
			return cb_isNullable;
		}

		static bool n_IsNullable (IntPtr jnienv, IntPtr native__this)
		{
			global::Kotlinx.Serialization.Internal.MapLikeDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.MapLikeDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsNullable;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same pattern as IsInline; the value comes from the Java object on every read.
		/// </summary>
		public virtual unsafe bool IsNullable {
			[global::Android.Runtime.Register ("isNullable", "()Z", "GetIsNullableHandler")]
			get {
				const string __id = "isNullable.()Z";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Not virtual and has no handler: the non-virtual call always runs MapLikeDescriptor's own
		/// Java getter, and managed code cannot override it.
		/// </summary>
		public unsafe global::Kotlinx.Serialization.Descriptors.ISerialDescriptor KeyDescriptor {
			[global::Android.Runtime.Register ("getKeyDescriptor", "()Lkotlinx/serialization/descriptors/SerialDescriptor;", "")]
			get {
				const string __id = "getKeyDescriptor.()Lkotlinx/serialization/descriptors/SerialDescriptor;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					// The returned reference is wrapped as an ISerialDescriptor peer that takes
					// over the local reference; the null-forgiving operator means a null from Java
					// is not checked here.
					return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

		static Delegate? cb_getKind;
#pragma warning disable 0169
		static Delegate GetGetKindHandler ()
		{
			if (cb_getKind == null)
				cb_getKind = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetKind);
			return cb_getKind;
		}

		static IntPtr n_GetKind (IntPtr jnienv, IntPtr native__this)
		{
			global::Kotlinx.Serialization.Internal.MapLikeDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.MapLikeDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the managed SerialKind back to a local JNI reference for the Java caller.
			return JNIEnv.ToLocalJniHandle (__this.Kind);
		}
#pragma warning restore 0169

		public virtual unsafe global::Kotlinx.Serialization.Descriptors.SerialKind Kind {
			[global::Android.Runtime.Register ("getKind", "()Lkotlinx/serialization/descriptors/SerialKind;", "GetGetKindHandler")]
			get {
				const string __id = "getKind.()Lkotlinx/serialization/descriptors/SerialKind;";
				try {
					// The kind object's lifetime is left to the Java side; this getter only wraps
					// the reference it gets.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.SerialKind> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

		static Delegate? cb_getSerialName;
#pragma warning disable 0169
		static Delegate GetGetSerialNameHandler ()
		{
			if (cb_getSerialName == null)
				cb_getSerialName = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSerialName);
			return cb_getSerialName;
		}

		static IntPtr n_GetSerialName (IntPtr jnienv, IntPtr native__this)
		{
			global::Kotlinx.Serialization.Internal.MapLikeDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.MapLikeDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Builds a new Java string from the managed name for each call; the Java caller owns
			// the returned reference.
			return JNIEnv.NewString (__this.SerialName);
		}
#pragma warning restore 0169

		public virtual unsafe string? SerialName {
			[global::Android.Runtime.Register ("getSerialName", "()Ljava/lang/String;", "GetGetSerialNameHandler")]
			get {
				const string __id = "getSerialName.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Copies the Java string into a managed string and releases the local
					// reference. SerialName is declared nullable, so a null Java result is passed
					// through.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Mirrors KeyDescriptor: a non-virtual call to the Java getter, with no managed override
		/// path.
		/// </summary>
		public unsafe global::Kotlinx.Serialization.Descriptors.ISerialDescriptor ValueDescriptor {
			[global::Android.Runtime.Register ("getValueDescriptor", "()Lkotlinx/serialization/descriptors/SerialDescriptor;", "")]
			get {
				const string __id = "getValueDescriptor.()Lkotlinx/serialization/descriptors/SerialDescriptor;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

		static Delegate? cb_getElementAnnotations_I;
#pragma warning disable 0169
		static Delegate GetGetElementAnnotations_IHandler ()
		{
			if (cb_getElementAnnotations_I == null)
				cb_getElementAnnotations_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_GetElementAnnotations_I);
			return cb_getElementAnnotations_I;
		}

		/// <summary>
		/// index comes straight from Java; any range checking is left to the managed member it
		/// calls.
		/// </summary>
		static IntPtr n_GetElementAnnotations_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			global::Kotlinx.Serialization.Internal.MapLikeDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.MapLikeDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JavaList<global::Java.Lang.Annotation.IAnnotation>.ToLocalJniHandle (__this.GetElementAnnotations (index));
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("getElementAnnotations", "(I)Ljava/util/List;", "GetGetElementAnnotations_IHandler")]
		public virtual unsafe global::System.Collections.Generic.IList<global::Java.Lang.Annotation.IAnnotation> GetElementAnnotations (int index)
		{
			const string __id = "getElementAnnotations.(I)Ljava/util/List;";
			try {
				// One stack-allocated argument slot holds the element index as a jint.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (index);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The list wrapper takes over the local reference; each call builds a new wrapper.
				return JavaList<global::Java.Lang.Annotation.IAnnotation>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
			}
		}

		static Delegate? cb_getElementDescriptor_I;
#pragma warning disable 0169
		static Delegate GetGetElementDescriptor_IHandler ()
		{
			if (cb_getElementDescriptor_I == null)
				cb_getElementDescriptor_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_GetElementDescriptor_I);
			return cb_getElementDescriptor_I;
		}

		static IntPtr n_GetElementDescriptor_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			global::Kotlinx.Serialization.Internal.MapLikeDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.MapLikeDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The descriptor's handle goes back to Java as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.GetElementDescriptor (index));
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("getElementDescriptor", "(I)Lkotlinx/serialization/descriptors/SerialDescriptor;", "GetGetElementDescriptor_IHandler")]
		public virtual unsafe global::Kotlinx.Serialization.Descriptors.ISerialDescriptor GetElementDescriptor (int index)
		{
			const string __id = "getElementDescriptor.(I)Lkotlinx/serialization/descriptors/SerialDescriptor;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (index);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// As with KeyDescriptor, the wrapper takes over the returned local reference.
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
			}
		}

		static Delegate? cb_getElementIndex_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetElementIndex_Ljava_lang_String_Handler ()
		{
			if (cb_getElementIndex_Ljava_lang_String_ == null)
				cb_getElementIndex_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_GetElementIndex_Ljava_lang_String_);
			return cb_getElementIndex_Ljava_lang_String_;
		}

		static int n_GetElementIndex_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_name)
		{
			global::Kotlinx.Serialization.Internal.MapLikeDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.MapLikeDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// DoNotTransfer because the Java caller still owns native_name; the text is copied
			// into a managed string.
			string? name = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer)!;
			int __ret = __this.GetElementIndex (name);
			return __ret;
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("getElementIndex", "(Ljava/lang/String;)I", "GetGetElementIndex_Ljava_lang_String_Handler")]
		public virtual unsafe int GetElementIndex (string? name)
		{
			const string __id = "getElementIndex.(Ljava/lang/String;)I";
			// The name is copied into a new Java string whose local reference the finally block
			// always deletes, even when the Java call throws.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// The int result is returned without checks; whatever Java returns, for example
				// for an unknown name, reaches the caller unchanged.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		static Delegate? cb_getElementName_I;
#pragma warning disable 0169
		static Delegate GetGetElementName_IHandler ()
		{
			if (cb_getElementName_I == null)
				cb_getElementName_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_GetElementName_I);
			return cb_getElementName_I;
		}

		static IntPtr n_GetElementName_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			global::Kotlinx.Serialization.Internal.MapLikeDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.MapLikeDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed name is copied into a new Java string for the caller.
			return JNIEnv.NewString (__this.GetElementName (index));
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("getElementName", "(I)Ljava/lang/String;", "GetGetElementName_IHandler")]
		public virtual unsafe string? GetElementName (int index)
		{
			const string __id = "getElementName.(I)Ljava/lang/String;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (index);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Converts the returned Java string and releases its local reference.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate? cb_isElementOptional_I;
#pragma warning disable 0169
		static Delegate GetIsElementOptional_IHandler ()
		{
			if (cb_isElementOptional_I == null)
				cb_isElementOptional_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_Z) n_IsElementOptional_I);
			return cb_isElementOptional_I;
		}

		static bool n_IsElementOptional_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			global::Kotlinx.Serialization.Internal.MapLikeDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.MapLikeDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The bool from the managed member goes straight back to Java as a jboolean.
			return __this.IsElementOptional (index);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("isElementOptional", "(I)Z", "GetIsElementOptional_IHandler")]
		public virtual unsafe bool IsElementOptional (int index)
		{
			const string __id = "isElementOptional.(I)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (index);
				// The index is passed on unchanged; the Java method decides the result for every
				// index, including out-of-range ones.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
			}
		}

	}

	/// <summary>
	/// Registered under the same Java class name, so a Java object of this class can be given a
	/// concrete managed wrapper even though MapLikeDescriptor is abstract.
	/// </summary>
	[global::Android.Runtime.Register ("kotlinx/serialization/internal/MapLikeDescriptor", DoNotGenerateAcw=true)]
	internal class MapLikeDescriptorInvoker : MapLikeDescriptor {

		/// <summary>
		/// Only wraps an existing handle, so the creating constructor of the base class never runs
		/// for this type.
		/// </summary>
		public MapLikeDescriptorInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Keyed to the invoker's own type, so ThresholdType matches this wrapper's runtime type
		/// and calls made through it dispatch virtually to whatever Java subclass sits behind the
		/// handle.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/internal/MapLikeDescriptor", typeof (MapLikeDescriptorInvoker));
	}
}
