/*
 * Exposes a Kotlin serialization descriptor for list-like values to .NET through JNI, so managed
 * code can read its element descriptor, element count, element names, annotations and flags. Each
 * overridable member pairs a managed property or method that calls the Java method through the
 * shared _members table, keyed by a "name.signature" string, with a static n_ callback whose
 * delegate is built lazily by the handler that the Register attribute names. Through that
 * callback, Java calls on a managed subclass reach the managed override. SerialName is abstract,
 * and ListLikeDescriptorInvoker supplies it for Java objects that have no managed subclass.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Internal
{
	// Metadata.xml XPath class reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='ListLikeDescriptor']"
	[Register("kotlinx/serialization/internal/ListLikeDescriptor", DoNotGenerateAcw = true)]
	public abstract class ListLikeDescriptor : global::Java.Lang.Object, global::Kotlinx.Serialization.Descriptors.ISerialDescriptor
	{
		/// <summary>
		/// Per-type JNI table that caches the Java class and the method IDs looked up by the
		/// members below; every call in this class goes through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers("kotlinx/serialization/internal/ListLikeDescriptor", typeof(global::Kotlinx.Serialization.Internal.ListLikeDescriptor))
			;

		/// <summary>
		/// Raw JNI handle of the Java class, read from the same cached peer type as ThresholdClass.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the runtime this type's method table; the invoker overrides this with its own
		/// table so its lookups are tied to its own managed type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Java class that the runtime treats as the boundary between Java methods and managed
		/// overrides when dispatching virtual calls.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type compared against the instance's runtime type by the InvokeVirtual helpers:
		/// when they match, the Java method is called virtually, otherwise nonvirtually on this
		/// class, so a managed override that calls base does not loop back into itself.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer states whether this wrapper takes over the given
		/// JNI reference or leaves it with the caller.
		/// </summary>
		protected ListLikeDescriptor (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='ListLikeDescriptor']/constructor[@name='ListLikeDescriptor' and count(parameter)=2 and parameter[1][@type='kotlinx.serialization.descriptors.SerialDescriptor'] and parameter[2][@type='kotlin.jvm.internal.DefaultConstructorMarker']]"
		[Register (".ctor", "(Lkotlinx/serialization/descriptors/SerialDescriptor;Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
		public unsafe ListLikeDescriptor (global::Kotlinx.Serialization.Descriptors.ISerialDescriptor elementDescriptor, global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already exists when the Java side created this object and is activating its
			// managed peer, so creating a second Java instance here is skipped.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// Two stack slots matching the constructor signature; a null argument is passed as
				// IntPtr.Zero, which Java receives as null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((elementDescriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) elementDescriptor).Handle);
				__args [1] = new JniArgumentValue ((_constructor_marker == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);
				// Passing this.GetType() lets a managed subclass get its own Java peer class
				// instead of the base Java class.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lkotlinx/serialization/descriptors/SerialDescriptor;Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this.GetType (), __args);
				// The handle is attached between the two calls so the managed peer is already
				// registered when FinishCreateInstance runs the Java constructor and that
				// constructor calls back into overridden members.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lkotlinx/serialization/descriptors/SerialDescriptor;Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
			} finally {
				// Keeps both arguments reachable until the Java call returns, since only their raw
				// handles were copied into the argument array.
				global::System.GC.KeepAlive (elementDescriptor);
				global::System.GC.KeepAlive (_constructor_marker);
			}
		}

		/// <summary>
		/// Cached callback delegate; it is built on first request and then reused for every later
		/// registration.
		/// </summary>
		static Delegate? cb_getAnnotations;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on Annotations, so the runtime calls it when it binds
		/// the Java method to managed code.
		/// </summary>
		static Delegate GetGetAnnotationsHandler ()
		{
			if (cb_getAnnotations == null)
				cb_getAnnotations = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAnnotations);
			return cb_getAnnotations;
		}

		/// <summary>
		/// Entry point for Java calls; DoNotTransfer because the Java caller still owns the this
		/// reference, and the result becomes a new local reference that Java takes over.
		/// </summary>
		static IntPtr n_GetAnnotations (IntPtr jnienv, IntPtr native__this)
		{
			global::Kotlinx.Serialization.Internal.ListLikeDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.ListLikeDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reading the virtual property here runs a managed subclass's override if one exists.
			return JavaList<global::Java.Lang.Annotation.IAnnotation>.ToLocalJniHandle (__this.Annotations);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='ListLikeDescriptor']/method[@name='getAnnotations' and count(parameter)=0]"
		[Register ("getAnnotations", "()Ljava/util/List;", "GetGetAnnotationsHandler")]
		public virtual unsafe global::System.Collections.Generic.IList<global::Java.Lang.Annotation.IAnnotation> Annotations {
			get {
				const string __id = "getAnnotations.()Ljava/util/List;";
				try {
					// The virtual call goes through ThresholdType, so a managed subclass calling
					// base still reaches the Java implementation.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef lets the list wrapper take over the returned local
					// reference, so no local reference is left behind.
					return JavaList<global::Java.Lang.Annotation.IAnnotation>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='ListLikeDescriptor']/method[@name='getElementDescriptor' and count(parameter)=0]"
		[Register ("getElementDescriptor", "()Lkotlinx/serialization/descriptors/SerialDescriptor;", "")]
		public unsafe global::Kotlinx.Serialization.Descriptors.ISerialDescriptor ElementDescriptor {
			// Has no callback and no connector in its Register attribute, and uses a nonvirtual
			// call, so managed subclasses cannot change what Java returns here.
			get {
				const string __id = "getElementDescriptor.()Lkotlinx/serialization/descriptors/SerialDescriptor;";
				try {
					// Nonvirtual call: the Java ListLikeDescriptor implementation always runs,
					// whatever the runtime type of the instance is.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback delegate for ElementsCount, built once on first request.
		/// </summary>
		static Delegate? cb_getElementsCount;
#pragma warning disable 0169
		static Delegate GetGetElementsCountHandler ()
		{
			if (cb_getElementsCount == null)
				cb_getElementsCount = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetElementsCount);
			return cb_getElementsCount;
		}

		/// <summary>
		/// A Java int maps directly to a C# int, so the value passes through unchanged.
		/// </summary>
		static int n_GetElementsCount (IntPtr jnienv, IntPtr native__this)
		{
			global::Kotlinx.Serialization.Internal.ListLikeDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.ListLikeDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ElementsCount;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='ListLikeDescriptor']/method[@name='getElementsCount' and count(parameter)=0]"
		[Register ("getElementsCount", "()I", "GetGetElementsCountHandler")]
		public virtual unsafe int ElementsCount {
			get {
				const string __id = "getElementsCount.()I";
				try {
					// Returns the Java int as is; nothing needs releasing because no object
					// reference is involved.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback delegate for IsInline, built once on first request.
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
		/// The Java boolean is returned as a C# bool; the managed override decides the value when
		/// one exists.
		/// </summary>
		static bool n_IsInline (IntPtr jnienv, IntPtr native__this)
		{
			global::Kotlinx.Serialization.Internal.ListLikeDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.ListLikeDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsInline;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='ListLikeDescriptor']/method[@name='isInline' and count(parameter)=0]"
		[Register ("isInline", "()Z", "GetIsInlineHandler")]
		public virtual unsafe bool IsInline {
			get {
				const string __id = "isInline.()Z";
				try {
					// Virtual boolean call that follows the same ThresholdType rule as the other
					// overridable members.
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback delegate for IsNullable, built once on first request.
		/// </summary>
		static Delegate? cb_isNullable;
#pragma warning disable 0169
		static Delegate GetIsNullableHandler ()
		{
			if (cb_isNullable == null)
				cb_isNullable = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsNullable);
			return cb_isNullable;
		}

		/// <summary>
		/// Forwards Java's isNullable call to the managed property so a subclass override can
		/// answer it.
		/// </summary>
		static bool n_IsNullable (IntPtr jnienv, IntPtr native__this)
		{
			global::Kotlinx.Serialization.Internal.ListLikeDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.ListLikeDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsNullable;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='ListLikeDescriptor']/method[@name='isNullable' and count(parameter)=0]"
		[Register ("isNullable", "()Z", "GetIsNullableHandler")]
		public virtual unsafe bool IsNullable {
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
		/// Callback delegate for Kind, built once on first request.
		/// </summary>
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
			global::Kotlinx.Serialization.Internal.ListLikeDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.ListLikeDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the managed SerialKind in a new local reference that the Java caller takes
			// over.
			return JNIEnv.ToLocalJniHandle (__this.Kind);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='ListLikeDescriptor']/method[@name='getKind' and count(parameter)=0]"
		[Register ("getKind", "()Lkotlinx/serialization/descriptors/SerialKind;", "GetGetKindHandler")]
		public virtual unsafe global::Kotlinx.Serialization.Descriptors.SerialKind Kind {
			get {
				const string __id = "getKind.()Lkotlinx/serialization/descriptors/SerialKind;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Gets or creates the managed wrapper for the returned kind and releases the
					// local reference it came from.
					return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.SerialKind> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback delegate for GetElementAnnotations, built once on first request.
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
		/// The index comes straight from Java as an int; any range check is left to the method it
		/// is forwarded to.
		/// </summary>
		static IntPtr n_GetElementAnnotations_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			global::Kotlinx.Serialization.Internal.ListLikeDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.ListLikeDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JavaList<global::Java.Lang.Annotation.IAnnotation>.ToLocalJniHandle (__this.GetElementAnnotations (index));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='ListLikeDescriptor']/method[@name='getElementAnnotations' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getElementAnnotations", "(I)Ljava/util/List;", "GetGetElementAnnotations_IHandler")]
		public virtual unsafe global::System.Collections.Generic.IList<global::Java.Lang.Annotation.IAnnotation> GetElementAnnotations (int index)
		{
			const string __id = "getElementAnnotations.(I)Ljava/util/List;";
			try {
				// One stack slot for the int index, matching the "(I)" signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (index);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return JavaList<global::Java.Lang.Annotation.IAnnotation>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
			}
		}

		/// <summary>
		/// Callback delegate for GetElementDescriptor(int), kept apart from the parameterless
		/// ElementDescriptor property, which has no callback.
		/// </summary>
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
			global::Kotlinx.Serialization.Internal.ListLikeDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.ListLikeDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed result is handed back to Java as a fresh local reference.
			return JNIEnv.ToLocalJniHandle (__this.GetElementDescriptor (index));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='ListLikeDescriptor']/method[@name='getElementDescriptor' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getElementDescriptor", "(I)Lkotlinx/serialization/descriptors/SerialDescriptor;", "GetGetElementDescriptor_IHandler")]
		public virtual unsafe global::Kotlinx.Serialization.Descriptors.ISerialDescriptor GetElementDescriptor (int index)
		{
			const string __id = "getElementDescriptor.(I)Lkotlinx/serialization/descriptors/SerialDescriptor;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (index);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Builds the managed interface wrapper from the returned handle and releases the
				// local reference it came from.
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Descriptors.ISerialDescriptor> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
			}
		}

		/// <summary>
		/// Callback delegate for GetElementIndex, built once on first request.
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
			global::Kotlinx.Serialization.Internal.ListLikeDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.ListLikeDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Copies the Java string into a .NET string while leaving the Java reference with the
			// caller.
			string? name = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.GetElementIndex (name!);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='ListLikeDescriptor']/method[@name='getElementIndex' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getElementIndex", "(Ljava/lang/String;)I", "GetGetElementIndex_Ljava_lang_String_Handler")]
		public virtual unsafe int GetElementIndex (string name)
		{
			const string __id = "getElementIndex.(Ljava/lang/String;)I";
			// A new local reference is created for the argument and must be freed in the finally
			// block below, even when the call throws, or local references pile up in the current
			// JNI frame.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// The Java int result needs no conversion.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				// Frees the string created above once the Java call has finished with it.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		/// <summary>
		/// Callback delegate for GetElementName, built once on first request.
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
			global::Kotlinx.Serialization.Internal.ListLikeDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.ListLikeDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// NewString creates a local reference that the Java caller receives and then owns.
			return JNIEnv.NewString (__this.GetElementName (index));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='ListLikeDescriptor']/method[@name='getElementName' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getElementName", "(I)Ljava/lang/String;", "GetGetElementName_IHandler")]
		public virtual unsafe string GetElementName (int index)
		{
			const string __id = "getElementName.(I)Ljava/lang/String;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (index);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Copies the returned Java string and releases its local reference.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
			}
		}

		/// <summary>
		/// Callback delegate for IsElementOptional, built once on first request.
		/// </summary>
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
			global::Kotlinx.Serialization.Internal.ListLikeDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.ListLikeDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsElementOptional (index);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='ListLikeDescriptor']/method[@name='isElementOptional' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("isElementOptional", "(I)Z", "GetIsElementOptional_IHandler")]
		public virtual unsafe bool IsElementOptional (int index)
		{
			// The index is passed unchanged; Java or a managed override decides what out-of-range
			// values do.
			const string __id = "isElementOptional.(I)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (index);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Callback delegate for SerialName; Java calls reach the abstract property and so the
		/// subclass's implementation.
		/// </summary>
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
			global::Kotlinx.Serialization.Internal.ListLikeDescriptor __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Internal.ListLikeDescriptor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the managed name into a new Java string returned as a local reference.
			return JNIEnv.NewString (__this.SerialName);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='ListLikeDescriptor']/method[@name='getSerialName' and count(parameter)=0]"
		[Register ("getSerialName", "()Ljava/lang/String;", "GetGetSerialNameHandler")]
		public abstract string SerialName {
			// Has no Java call of its own: each managed subclass must provide it, and
			// ListLikeDescriptorInvoker provides it for plain Java instances.
			get;
		}
	}

	[global::Android.Runtime.Register ("kotlinx/serialization/internal/ListLikeDescriptor", DoNotGenerateAcw=true)]
	internal class ListLikeDescriptorInvoker : ListLikeDescriptor {
		/// <summary>
		/// Only wraps an existing handle; it never creates a Java object.
		/// </summary>
		public ListLikeDescriptorInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// Its own table, keyed to the invoker type, so ThresholdType below reports
		/// ListLikeDescriptorInvoker and virtual calls made through the invoker dispatch in Java.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/internal/ListLikeDescriptor", typeof (ListLikeDescriptorInvoker));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='ListLikeDescriptor']/method[@name='getSerialName' and count(parameter)=0]"
		[Register ("getSerialName", "()Ljava/lang/String;", "GetGetSerialNameHandler")]
		public override unsafe string SerialName {
			// Fills in the abstract SerialName by calling the Java getter.
			get {
				const string __id = "getSerialName.()Ljava/lang/String;";
				try {
					// Abstract invocation always dispatches virtually in Java, because there is no
					// base implementation that a nonvirtual call could reach.
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					// Copies the name and releases the returned local reference.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}
	}
}
