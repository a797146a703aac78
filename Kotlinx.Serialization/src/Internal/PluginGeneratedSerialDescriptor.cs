/*
 * Lets managed code create and query the Java class
 * kotlinx/serialization/internal/PluginGeneratedSerialDescriptor through JNI. Each property or
 * method packs its arguments into a stack-allocated JniArgumentValue array and calls the Java
 * method by its name-and-signature key through the shared _members table. It then converts the
 * returned local reference into a managed value and takes ownership of that reference. Overridable
 * members also have a static n_ callback and a lazily created delegate, so a Java call on an
 * object whose type is a managed subclass reaches the managed override. AddElement,
 * PushAnnotation, PushClassAnnotation and ElementsCount always run the Java implementation,
 * because they are called non-virtually.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Internal {

	/// <summary>
	/// Binds this type to the named Java class; DoNotGenerateAcw=true means no Java callable
	/// wrapper is produced for this managed type itself.
	/// </summary>
	[global::Android.Runtime.Register ("kotlinx/serialization/internal/PluginGeneratedSerialDescriptor", DoNotGenerateAcw=true)]
	public class PluginGeneratedSerialDescriptor : global::Java.Lang.Object, global::Kotlinx.Serialization.Descriptors.ISerialDescriptor, global::Kotlinx.Serialization.Internal.ICachedNames {

		/// <summary>
		/// JNI class handle taken from _members; `new` hides the class_ref of the base type so
		/// lookups use this Java class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Hands the base Java.Lang.Object this class's member table, so field and method
			// lookups resolve against this Java class.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// Reports the Java class handle that this wrapper binds, for use by the base
			// Java.Lang.Object.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// Reports the managed type registered in _members, which is
			// PluginGeneratedSerialDescriptor itself.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer decides whether this wrapper takes over,
		/// copies or only borrows that reference.
		/// </summary>
		protected PluginGeneratedSerialDescriptor (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached delegate for Java-to-managed calls of getAnnotations; it stays null until the
		/// handler is first requested, and is then reused.
		/// </summary>
		static Delegate? cb_getAnnotations;
#pragma warning disable 0169
		/// <summary>
		/// Named as the connector in the Register attribute of Annotations; the runtime calls it
		/// when it registers native methods for a managed subclass, and it creates the delegate
		/// only once.
		/// </summary>
		static Delegate GetGetAnnotationsHandler ()
		{
			if (cb_getAnnotations == null)
				cb_getAnnotations = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAnnotations);
			return cb_getAnnotations;
		}

		/// <summary>
		/// Entry point that Java calls: it finds the managed peer of native__this and reads the
		/// virtual Annotations, so a managed override runs. It then returns the list to Java as a
		/// new local reference.
		/// </summary>
		static IntPtr n_GetAnnotations (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer, because the incoming reference belongs to the Java caller and must
			// not be released here.
			global::Kotlinx.Serialization.Internal.PluginGeneratedSerialDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.PluginGeneratedSerialDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JavaList<global::Java.Lang.Annotation.IAnnotation>.ToLocalJniHandle (__this.Annotations);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java getAnnotations virtually, so an override in a Java subclass is honoured.
		/// </summary>
		public virtual unsafe global::System.Collections.Generic.IList<global::Java.Lang.Annotation.IAnnotation> Annotations {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='PluginGeneratedSerialDescriptor']/method[@name='getAnnotations' and count(parameter)=0]"
			[Register ("getAnnotations", "()Ljava/util/List;", "GetGetAnnotationsHandler")]
			get {
				const string __id = "getAnnotations.()Ljava/util/List;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef: the returned list wrapper takes over the local reference,
					// so no separate delete is needed.
					return JavaList<global::Java.Lang.Annotation.IAnnotation>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Has no connector and is called non-virtually, so a managed subclass cannot override it
		/// and the Java implementation of this class always answers.
		/// </summary>
		public unsafe int ElementsCount {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='PluginGeneratedSerialDescriptor']/method[@name='getElementsCount' and count(parameter)=0]"
			[Register ("getElementsCount", "()I", "")]
			get {
				const string __id = "getElementsCount.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for isInline; it follows the same lazy create-once pattern as
		/// cb_getAnnotations.
		/// </summary>
		static Delegate? cb_isInline;
#pragma warning disable 0169
		static Delegate GetIsInlineHandler ()
		{
			if (cb_isInline == null)
				cb_isInline = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsInline);
			return cb_isInline;
		}

		/// <summary>
		/// Java-side entry for isInline: it finds the managed peer and returns its IsInline, which
		/// may be a managed override.
		/// </summary>
		static bool n_IsInline (IntPtr jnienv, IntPtr native__this)
		{
			global::Kotlinx.Serialization.Internal.PluginGeneratedSerialDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.PluginGeneratedSerialDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsInline;
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java isInline virtually and returns the JNI boolean directly.
		/// </summary>
		public virtual unsafe bool IsInline {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='PluginGeneratedSerialDescriptor']/method[@name='isInline' and count(parameter)=0]"
			[Register ("isInline", "()Z", "GetIsInlineHandler")]
			get {
				const string __id = "isInline.()Z";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for isNullable, created on first request.
		/// </summary>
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
			global::Kotlinx.Serialization.Internal.PluginGeneratedSerialDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.PluginGeneratedSerialDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsNullable;
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java isNullable virtually; no reference conversion is needed for a boolean
		/// result.
		/// </summary>
		public virtual unsafe bool IsNullable {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='PluginGeneratedSerialDescriptor']/method[@name='isNullable' and count(parameter)=0]"
			[Register ("isNullable", "()Z", "GetIsNullableHandler")]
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
		/// Delegate cache for getKind, created on first request.
		/// </summary>
		static Delegate? cb_getKind;
#pragma warning disable 0169
		static Delegate GetGetKindHandler ()
		{
			if (cb_getKind == null)
				cb_getKind = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetKind);
			return cb_getKind;
		}

		/// <summary>
		/// Returns the managed Kind to Java as a new local reference to its Java object.
		/// </summary>
		static IntPtr n_GetKind (IntPtr jnienv, IntPtr native__this)
		{
			global::Kotlinx.Serialization.Internal.PluginGeneratedSerialDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.PluginGeneratedSerialDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Kind);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java getKind virtually and wraps the returned SerialKind, taking ownership of
		/// the local reference.
		/// </summary>
		public virtual unsafe global::Kotlinx.Serialization.Descriptors.SerialKind Kind {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='PluginGeneratedSerialDescriptor']/method[@name='getKind' and count(parameter)=0]"
			[Register ("getKind", "()Lkotlinx/serialization/descriptors/SerialKind;", "GetGetKindHandler")]
			get {
				const string __id = "getKind.()Lkotlinx/serialization/descriptors/SerialKind;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.SerialKind> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for getSerialName, created on first request.
		/// </summary>
		static Delegate? cb_getSerialName;
#pragma warning disable 0169
		static Delegate GetGetSerialNameHandler ()
		{
			if (cb_getSerialName == null)
				cb_getSerialName = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSerialName);
			return cb_getSerialName;
		}

		/// <summary>
		/// Turns the managed SerialName into a new Java string; the reference goes back to the Java
		/// caller.
		/// </summary>
		static IntPtr n_GetSerialName (IntPtr jnienv, IntPtr native__this)
		{
			global::Kotlinx.Serialization.Internal.PluginGeneratedSerialDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.PluginGeneratedSerialDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.SerialName);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java getSerialName virtually; GetString copies the Java string into a managed
		/// string and takes over the local reference.
		/// </summary>
		public virtual unsafe string? SerialName {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='PluginGeneratedSerialDescriptor']/method[@name='getSerialName' and count(parameter)=0]"
			[Register ("getSerialName", "()Ljava/lang/String;", "GetGetSerialNameHandler")]
			get {
				const string __id = "getSerialName.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for getSerialNames, created on first request.
		/// </summary>
		static Delegate? cb_getSerialNames;
#pragma warning disable 0169
		static Delegate GetGetSerialNamesHandler ()
		{
			if (cb_getSerialNames == null)
				cb_getSerialNames = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSerialNames);
			return cb_getSerialNames;
		}

		/// <summary>
		/// Converts the managed collection to a Java Set local reference for the Java caller.
		/// </summary>
		static IntPtr n_GetSerialNames (IntPtr jnienv, IntPtr native__this)
		{
			global::Kotlinx.Serialization.Internal.PluginGeneratedSerialDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.PluginGeneratedSerialDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JavaSet<string>.ToLocalJniHandle (__this.SerialNames);
		}
#pragma warning restore 0169

		/// <summary>
		/// The Java method returns a java.util.Set; JavaSet wraps it as an ICollection of managed
		/// strings and takes over the local reference.
		/// </summary>
		public virtual unsafe global::System.Collections.Generic.ICollection<string> SerialNames {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='PluginGeneratedSerialDescriptor']/method[@name='getSerialNames' and count(parameter)=0]"
			[Register ("getSerialNames", "()Ljava/util/Set;", "GetGetSerialNamesHandler")]
			get {
				const string __id = "getSerialNames.()Ljava/util/Set;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JavaSet<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='PluginGeneratedSerialDescriptor']/constructor[@name='PluginGeneratedSerialDescriptor' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='kotlinx.serialization.internal.GeneratedSerializer'] and parameter[3][@type='int']]"
		[Register (".ctor", "(Ljava/lang/String;Lkotlinx/serialization/internal/GeneratedSerializer;I)V", "")]
		public unsafe PluginGeneratedSerialDescriptor (string? serialName, global::Kotlinx.Serialization.Internal.IGeneratedSerializer? generatedSerializer, int elementsCount) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If the Java side already created this object and attached its handle before this
			// body runs, the Java instance must not be created a second time.
			if (Handle != IntPtr.Zero)
				return;

			// Local reference to a Java copy of serialName; it is deleted in finally whether or
			// not construction succeeds.
			IntPtr native_serialName = JNIEnv.NewString (serialName);
			try {
				// Argument order must match the JNI signature: String, GeneratedSerializer, int.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_serialName);
				// A null serializer is passed as a Java null; otherwise the handle of its Java
				// peer is passed.
				__args [1] = new JniArgumentValue (generatedSerializer == null ? IntPtr.Zero : ((global::Java.Lang.Object) generatedSerializer).Handle);
				__args [2] = new JniArgumentValue (elementsCount);
				// Uses the runtime type so that a managed subclass gets its own Java peer class.
				// The handle is attached before FinishCreateInstance runs the Java constructor, so
				// the peer already exists if that constructor calls back into managed code.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Lkotlinx/serialization/internal/GeneratedSerializer;I)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Lkotlinx/serialization/internal/GeneratedSerializer;I)V", this, __args);
			} finally {
				if (native_serialName != IntPtr.Zero)
					JNIEnv.DeleteLocalRef (native_serialName);
				// Keeps the serializer wrapper alive until the JNI calls that use its handle are
				// done.
				global::System.GC.KeepAlive (generatedSerializer);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='PluginGeneratedSerialDescriptor']/constructor[@name='PluginGeneratedSerialDescriptor' and count(parameter)=5 and parameter[1][@type='java.lang.String'] and parameter[2][@type='kotlinx.serialization.internal.GeneratedSerializer'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='kotlin.jvm.internal.DefaultConstructorMarker']]"
		[Register (".ctor", "(Ljava/lang/String;Lkotlinx/serialization/internal/GeneratedSerializer;IILkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
		public unsafe PluginGeneratedSerialDescriptor (string? p0, global::Kotlinx.Serialization.Internal.IGeneratedSerializer? p1, int p2, int p3, global::Kotlin.Jvm.Internal.DefaultConstructorMarker? p4) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same early return as the three-argument constructor, for an object whose handle is
			// already attached.
			if (Handle != IntPtr.Zero)
				return;

			// The Java string for p0 is a local reference and is released in finally.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// The five arguments follow the JNI signature String, GeneratedSerializer, int,
				// int, DefaultConstructorMarker, which is the shape Kotlin gives a constructor
				// that has default arguments.
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				// A null p4 is passed as a Java null; otherwise the handle of its Java peer is
				// passed.
				__args [4] = new JniArgumentValue ((global::System.Object?) p4 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p4).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Lkotlinx/serialization/internal/GeneratedSerializer;IILkotlin/jvm/internal/DefaultConstructorMarker;)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Lkotlinx/serialization/internal/GeneratedSerializer;IILkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
			} finally {
				if (native_p0 != IntPtr.Zero)
					JNIEnv.DeleteLocalRef (native_p0);
				// Both object arguments are kept alive until after the JNI calls that read their
				// handles.
				global::System.GC.KeepAlive (p1);
				global::System.GC.KeepAlive (p4);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='PluginGeneratedSerialDescriptor']/method[@name='addElement' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
		[Register ("addElement", "(Ljava/lang/String;Z)V", "")]
		public unsafe void AddElement (string? name, bool isOptional)
		{
			// The Java string for name lives only for this call and is deleted in finally, even if
			// the Java method throws.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_name);
				__args [1] = new JniArgumentValue (isOptional);
				// Non-virtual call, so the Java addElement of this class runs even on a subclass
				// instance.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("addElement.(Ljava/lang/String;Z)V", this, __args);
			} finally {
				if (native_name != IntPtr.Zero)
					JNIEnv.DeleteLocalRef (native_name);
			}
		}

		/// <summary>
		/// Delegate cache for getElementAnnotations, created on first request.
		/// </summary>
		static Delegate? cb_getElementAnnotations_I;
#pragma warning disable 0169
		static Delegate GetGetElementAnnotations_IHandler ()
		{
			if (cb_getElementAnnotations_I == null)
				cb_getElementAnnotations_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_GetElementAnnotations_I);
			return cb_getElementAnnotations_I;
		}

		/// <summary>
		/// Java-side entry: it passes index unchanged to the managed GetElementAnnotations and
		/// returns the list as a new local reference. No range check is made here.
		/// </summary>
		static IntPtr n_GetElementAnnotations_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			global::Kotlinx.Serialization.Internal.PluginGeneratedSerialDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.PluginGeneratedSerialDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JavaList<global::Java.Lang.Annotation.IAnnotation>.ToLocalJniHandle (__this.GetElementAnnotations (index));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='PluginGeneratedSerialDescriptor']/method[@name='getElementAnnotations' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getElementAnnotations", "(I)Ljava/util/List;", "GetGetElementAnnotations_IHandler")]
		public virtual unsafe global::System.Collections.Generic.IList<global::Java.Lang.Annotation.IAnnotation> GetElementAnnotations (int index)
		{
			const string __id = "getElementAnnotations.(I)Ljava/util/List;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (index);
				// Virtual Java call with the index as its only argument; the list wrapper takes
				// over the returned local reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return JavaList<global::Java.Lang.Annotation.IAnnotation>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for getElementDescriptor, created on first request.
		/// </summary>
		static Delegate? cb_getElementDescriptor_I;
#pragma warning disable 0169
		static Delegate GetGetElementDescriptor_IHandler ()
		{
			if (cb_getElementDescriptor_I == null)
				cb_getElementDescriptor_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_GetElementDescriptor_I);
			return cb_getElementDescriptor_I;
		}

		/// <summary>
		/// Returns the managed element descriptor to Java as a local reference to its Java object.
		/// </summary>
		static IntPtr n_GetElementDescriptor_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			global::Kotlinx.Serialization.Internal.PluginGeneratedSerialDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.PluginGeneratedSerialDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.GetElementDescriptor (index));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='PluginGeneratedSerialDescriptor']/method[@name='getElementDescriptor' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getElementDescriptor", "(I)Lkotlinx/serialization/descriptors/SerialDescriptor;", "GetGetElementDescriptor_IHandler")]
		public virtual unsafe global::Kotlinx.Serialization.Descriptors.ISerialDescriptor? GetElementDescriptor (int index)
		{
			const string __id = "getElementDescriptor.(I)Lkotlinx/serialization/descriptors/SerialDescriptor;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (index);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned reference as ISerialDescriptor and takes ownership of it; the
				// result type is nullable.
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for getElementIndex, created on first request.
		/// </summary>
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
			global::Kotlinx.Serialization.Internal.PluginGeneratedSerialDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.PluginGeneratedSerialDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Copies the caller's Java string without taking its reference, since the Java caller
			// owns it.
			string? name = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.GetElementIndex (name);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='PluginGeneratedSerialDescriptor']/method[@name='getElementIndex' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getElementIndex", "(Ljava/lang/String;)I", "GetGetElementIndex_Ljava_lang_String_Handler")]
		public virtual unsafe int GetElementIndex (string? name)
		{
			const string __id = "getElementIndex.(Ljava/lang/String;)I";
			// The Java copy of name is a local reference that must be released once the call
			// returns.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// Returns the int from Java unchanged, so any value Java uses for an unknown name
				// passes straight through.
				int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				if (native_name != IntPtr.Zero)
					JNIEnv.DeleteLocalRef (native_name);
			}
		}

		/// <summary>
		/// Delegate cache for getElementName, created on first request.
		/// </summary>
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
			global::Kotlinx.Serialization.Internal.PluginGeneratedSerialDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.PluginGeneratedSerialDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the managed name to Java as a newly created Java string.
			return JNIEnv.NewString (__this.GetElementName (index));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='PluginGeneratedSerialDescriptor']/method[@name='getElementName' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getElementName", "(I)Ljava/lang/String;", "GetGetElementName_IHandler")]
		public virtual unsafe string? GetElementName (int index)
		{
			const string __id = "getElementName.(I)Ljava/lang/String;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (index);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Copies the returned Java string and takes over its local reference.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for isElementOptional, created on first request.
		/// </summary>
		static Delegate? cb_isElementOptional_I;
#pragma warning disable 0169
		static Delegate GetIsElementOptional_IHandler ()
		{
			if (cb_isElementOptional_I == null)
				cb_isElementOptional_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_Z) n_IsElementOptional_I);
			return cb_isElementOptional_I;
		}

		/// <summary>
		/// Java-side entry that forwards index to the managed IsElementOptional, which may be an
		/// override.
		/// </summary>
		static bool n_IsElementOptional_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			global::Kotlinx.Serialization.Internal.PluginGeneratedSerialDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.PluginGeneratedSerialDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsElementOptional (index);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='PluginGeneratedSerialDescriptor']/method[@name='isElementOptional' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("isElementOptional", "(I)Z", "GetIsElementOptional_IHandler")]
		public virtual unsafe bool IsElementOptional (int index)
		{
			const string __id = "isElementOptional.(I)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (index);
				// Virtual Java call; the boolean result needs no conversion.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='PluginGeneratedSerialDescriptor']/method[@name='pushAnnotation' and count(parameter)=1 and parameter[1][@type='java.lang.annotation.Annotation']]"
		[Register ("pushAnnotation", "(Ljava/lang/annotation/Annotation;)V", "")]
		public unsafe void PushAnnotation (global::Java.Lang.Annotation.IAnnotation? annotation)
		{
			// Non-virtual, so the Java pushAnnotation of this class always runs.
			const string __id = "pushAnnotation.(Ljava/lang/annotation/Annotation;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null annotation is passed as a Java null.
				__args [0] = new JniArgumentValue (annotation == null ? IntPtr.Zero : ((global::Java.Lang.Object) annotation).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the annotation wrapper alive until the Java call has used its handle.
				global::System.GC.KeepAlive (annotation);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='PluginGeneratedSerialDescriptor']/method[@name='pushClassAnnotation' and count(parameter)=1 and parameter[1][@type='java.lang.annotation.Annotation']]"
		[Register ("pushClassAnnotation", "(Ljava/lang/annotation/Annotation;)V", "")]
		public unsafe void PushClassAnnotation (global::Java.Lang.Annotation.IAnnotation? a)
		{
			// Same non-virtual pattern as PushAnnotation, but it calls the Java
			// pushClassAnnotation.
			const string __id = "pushClassAnnotation.(Ljava/lang/annotation/Annotation;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (a == null ? IntPtr.Zero : ((global::Java.Lang.Object) a).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the wrapper for a alive until the Java call has finished with its handle.
				global::System.GC.KeepAlive (a);
			}
		}

		/// <summary>
		/// Member table shared by every property, method and constructor above; it pairs the Java
		/// class name with this managed type and caches the method and field IDs looked up by name
		/// and signature.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/internal/PluginGeneratedSerialDescriptor", typeof (PluginGeneratedSerialDescriptor));
	}
}
