/*
 * Wraps a Java object of class kotlinx/serialization/modules/SerialModuleImpl so that .NET code
 * can create one from four maps, read and write its polyBase2Serializers field, and call dumpTo,
 * getContextual and both getPolymorphic overloads over JNI. Each call turns managed arguments into
 * JNI local references and passes them in a stack-allocated argument array to a Java member named
 * by a "name.signature" string. It then wraps any returned reference as a managed object, deletes
 * the local references it made, and keeps the managed arguments alive until the Java call has
 * returned. Every field access and method call goes through the one static _members table.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;



namespace Kotlinx.Serialization.Modules
{
	// Metadata.xml XPath class reference: path="/api/package[@name='kotlinx.serialization.modules']/class[@name='SerialModuleImpl']"
	[global::Android.Runtime.Register ("kotlinx/serialization/modules/SerialModuleImpl", DoNotGenerateAcw=true)]
	public sealed class SerialModuleImpl : global::Kotlinx.Serialization.Modules.SerializersModule {

		// Metadata.xml XPath field reference: path="/api/package[@name='kotlinx.serialization.modules']/class[@name='SerialModuleImpl']/field[@name='polyBase2Serializers']"
		[Register ("polyBase2Serializers")]
		public global::System.Collections.IDictionary PolyBase2Serializers {
			// Reads the Java field by name and JNI type descriptor. FromJniHandle with
			// TransferLocalRef hands the returned local reference to the wrapper, so nothing is
			// deleted here. The result is a non-generic IDictionary, so the nested map values come
			// back untyped.
			get {
				// The id is the field name, a dot, then the JNI descriptor of java.util.Map; it
				// must match the Java field exactly or the lookup fails.
				const string __id = "polyBase2Serializers.Ljava/util/Map;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Android.Runtime.JavaDictionary.FromJniHandle (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "polyBase2Serializers.Ljava/util/Map;";
				// The managed dictionary becomes a JNI local reference that is only borrowed for
				// the SetValue call.
				IntPtr native_value = global::Android.Runtime.JavaDictionary.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new global::Java.Interop.JniObjectReference (native_value));
				} finally {
					// Deleted in finally so the local reference is released even when SetValue
					// throws; once the Java field has been set it holds its own reference, so this
					// delete does not clear the field.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Raw JNI handle of the Java class; `new` hides the base class's member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Hands the runtime the member table of this class rather than the base class's, so
			// field and method lookups resolve against SerialModuleImpl.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// The Java class handle and managed type below tell the base wrapper which class this
			// peer binds to.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when wrapping a Java object that already exists; transfer decides whether the
		/// wrapper takes over the given reference or leaves it with the caller.
		/// </summary>
		internal SerialModuleImpl (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Shared by all instances and by the static class_ref; binds the JNI class name to this
		/// managed type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/modules/SerialModuleImpl", typeof (SerialModuleImpl));
		// Metadata.xml XPath constructor reference: path="/api/package[@name='kotlinx.serialization.modules']/class[@name='SerialModuleImpl']/constructor[@name='SerialModuleImpl' and count(parameter)=4 and parameter[1][@type='java.util.Map&lt;kotlin.reflect.KClass, kotlinx.serialization.modules.ContextualProvider&gt;'] and parameter[2][@type='java.util.Map&lt;kotlin.reflect.KClass, java.util.Map&lt;kotlin.reflect.KClass, kotlinx.serialization.KSerializer&gt;&gt;'] and parameter[3][@type='java.util.Map&lt;kotlin.reflect.KClass, java.util.Map&lt;java.lang.String, kotlinx.serialization.KSerializer&gt;&gt;'] and parameter[4][@type='java.util.Map&lt;kotlin.reflect.KClass, kotlin.jvm.functions.Function1&gt;']]"
		[Register (".ctor", "(Ljava/util/Map;Ljava/util/Map;Ljava/util/Map;Ljava/util/Map;)V", "")]
		public unsafe SerialModuleImpl (global::System.Collections.Generic.IDictionary<global::Kotlin.Reflect.IKClass, global::Kotlinx.Serialization.Modules.ContextualProvider> class2ContextualFactory, global::System.Collections.Generic.IDictionary<global::Kotlin.Reflect.IKClass, global::System.Collections.Generic.IDictionary<global::Kotlin.Reflect.IKClass, global::Kotlinx.Serialization.IKSerializer>> polyBase2Serializers, global::System.Collections.Generic.IDictionary<global::Kotlin.Reflect.IKClass, global::System.Collections.Generic.IDictionary<string, global::Kotlinx.Serialization.IKSerializer>> polyBase2NamedSerializers, global::System.Collections.Generic.IDictionary<global::Kotlin.Reflect.IKClass, global::Kotlin.Jvm.Functions.IFunction1> polyBase2DefaultProvider) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Constructor signature: four java.util.Map arguments and a void return, in the same
			// order as the parameters.
			const string __id = "(Ljava/util/Map;Ljava/util/Map;Ljava/util/Map;Ljava/util/Map;)V";
			// The base call passes IntPtr.Zero, so Handle is non-zero only if a Java peer is
			// already attached to this instance; returning then avoids creating a second Java
			// object.
			if (Handle != IntPtr.Zero)
				return;

			// Each dictionary is turned into a JNI local reference to a java.util.Map, with the
			// generic arguments describing the key and value types, including the nested maps of
			// the second and third arguments.
			IntPtr native_class2ContextualFactory = Android.Runtime.JavaDictionary<Kotlin.Reflect.IKClass, Kotlinx.Serialization.Modules.ContextualProvider>.ToLocalJniHandle (class2ContextualFactory);
			IntPtr native_polyBase2Serializers = Android.Runtime.JavaDictionary<Kotlin.Reflect.IKClass, global::System.Collections.Generic.IDictionary<global::Kotlin.Reflect.IKClass, global::Kotlinx.Serialization.IKSerializer>>.ToLocalJniHandle (polyBase2Serializers);
			IntPtr native_polyBase2NamedSerializers = Android.Runtime.JavaDictionary<Kotlin.Reflect.IKClass, global::System.Collections.Generic.IDictionary<string, global::Kotlinx.Serialization.IKSerializer>>.ToLocalJniHandle (polyBase2NamedSerializers);
			IntPtr native_polyBase2DefaultProvider = Android.Runtime.JavaDictionary<Kotlin.Reflect.IKClass, Kotlin.Jvm.Functions.IFunction1>.ToLocalJniHandle (polyBase2DefaultProvider);
			try {
				// Four slots filled in parameter order; they must line up with the four Map
				// descriptors in __id.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_class2ContextualFactory);
				__args [1] = new JniArgumentValue (native_polyBase2Serializers);
				__args [2] = new JniArgumentValue (native_polyBase2NamedSerializers);
				__args [3] = new JniArgumentValue (native_polyBase2DefaultProvider);
				// StartCreateInstance yields the new object's reference, SetHandle attaches it to
				// this wrapper and takes ownership of the local reference, and only then is
				// FinishCreateInstance given this; the three calls must stay in this order.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType(), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Runs even when creation throws, so none of the four local references is left
				// behind.
				Android.Runtime.JNIEnv.DeleteLocalRef (native_class2ContextualFactory);
				Android.Runtime.JNIEnv.DeleteLocalRef (native_polyBase2Serializers);
				Android.Runtime.JNIEnv.DeleteLocalRef (native_polyBase2NamedSerializers);
				Android.Runtime.JNIEnv.DeleteLocalRef (native_polyBase2DefaultProvider);
				// Keeps the managed dictionaries reachable until the JNI call that reads their
				// converted handles has returned.
				global::System.GC.KeepAlive (class2ContextualFactory);
				global::System.GC.KeepAlive (polyBase2Serializers);
				global::System.GC.KeepAlive (polyBase2NamedSerializers);
				global::System.GC.KeepAlive (polyBase2DefaultProvider);
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.modules']/class[@name='SerialModuleImpl']/method[@name='dumpTo' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.modules.SerializersModuleCollector']]"
		[Register ("dumpTo", "(Lkotlinx/serialization/modules/SerializersModuleCollector;)V", "")]
		public override unsafe void DumpTo (global::Kotlinx.Serialization.Modules.ISerializersModuleCollector collector)
		{
			// The JNI signature takes one SerializersModuleCollector and returns void.
			const string __id = "dumpTo.(Lkotlinx/serialization/modules/SerializersModuleCollector;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null collector is sent as a Java null. A non-null collector must derive from
				// Java.Lang.Object, or the cast throws InvalidCastException before Java is
				// reached.
				__args [0] = new JniArgumentValue ((collector == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) collector).Handle);
				// Invoked as a virtual call on the Java object, so the Java implementation of
				// dumpTo runs.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Only the collector's existing handle was passed, so no local reference is
				// deleted; KeepAlive stops the collector's peer from being collected during the
				// call.
				global::System.GC.KeepAlive (collector);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.modules']/class[@name='SerialModuleImpl']/method[@name='getContextual' and count(parameter)=2 and parameter[1][@type='kotlin.reflect.KClass'] and parameter[2][@type='java.util.List&lt;kotlinx.serialization.KSerializer&lt;T&gt;&gt;']]"
		[Register ("getContextual", "(Lkotlin/reflect/KClass;Ljava/util/List;)Lkotlinx/serialization/KSerializer;", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public override unsafe global::Kotlinx.Serialization.IKSerializer GetContextual (global::Kotlin.Reflect.IKClass kClass, global::System.Collections.Generic.IList<global::Kotlinx.Serialization.IKSerializer> typeArgumentsSerializers)
		{
			const string __id = "getContextual.(Lkotlin/reflect/KClass;Ljava/util/List;)Lkotlinx/serialization/KSerializer;";
			// The managed list becomes a JNI local reference to a java.util.List, which the
			// finally block deletes.
			IntPtr native_typeArgumentsSerializers = global::Android.Runtime.JavaList<global::Kotlinx.Serialization.IKSerializer>.ToLocalJniHandle (typeArgumentsSerializers);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Same null-to-Java-null and Java.Lang.Object cast rule as in DumpTo.
				__args [0] = new JniArgumentValue ((kClass == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) kClass).Handle);
				__args [1] = new JniArgumentValue (native_typeArgumentsSerializers);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// TransferLocalRef gives the returned local reference to the IKSerializer wrapper,
				// so the caller does not delete it.
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.IKSerializer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_typeArgumentsSerializers);
				global::System.GC.KeepAlive (kClass);
				global::System.GC.KeepAlive (typeArgumentsSerializers);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.modules']/class[@name='SerialModuleImpl']/method[@name='getPolymorphic' and count(parameter)=2 and parameter[1][@type='kotlin.reflect.KClass'] and parameter[2][@type='java.lang.String']]"
		[Register ("getPolymorphic", "(Lkotlin/reflect/KClass;Ljava/lang/String;)Lkotlinx/serialization/DeserializationStrategy;", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public override unsafe global::Kotlinx.Serialization.IDeserializationStrategy GetPolymorphic (global::Kotlin.Reflect.IKClass baseClass, string serializedClassName)
		{
			const string __id = "getPolymorphic.(Lkotlin/reflect/KClass;Ljava/lang/String;)Lkotlinx/serialization/DeserializationStrategy;";
			// Creates a Java string from serializedClassName as a new local reference, deleted in
			// the finally block.
			IntPtr native_serializedClassName = global::Android.Runtime.JNIEnv.NewString (serializedClassName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((baseClass == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) baseClass).Handle);
				__args [1] = new JniArgumentValue (native_serializedClassName);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// The result is wrapped as IDeserializationStrategy; this overload is picked by
				// the string second argument and the Java descriptor ending in
				// DeserializationStrategy.
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.IDeserializationStrategy> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_serializedClassName);
				global::System.GC.KeepAlive (baseClass);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.modules']/class[@name='SerialModuleImpl']/method[@name='getPolymorphic' and count(parameter)=2 and parameter[1][@type='kotlin.reflect.KClass'] and parameter[2][@type='java.lang.Object']]"
		[Register ("getPolymorphic", "(Lkotlin/reflect/KClass;Ljava/lang/Object;)Lkotlinx/serialization/SerializationStrategy;", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public override unsafe global::Kotlinx.Serialization.ISerializationStrategy GetPolymorphic (global::Kotlin.Reflect.IKClass baseClass, global::Java.Lang.Object value)
		{
			const string __id = "getPolymorphic.(Lkotlin/reflect/KClass;Ljava/lang/Object;)Lkotlinx/serialization/SerializationStrategy;";
			// The value is converted to a local reference; the Java-object overload below resolves
			// a SerializationStrategy instead of a DeserializationStrategy.
			IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((baseClass == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) baseClass).Handle);
				__args [1] = new JniArgumentValue (native_value);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.ISerializationStrategy> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletes the argument's local reference; the returned one now belongs to the
				// wrapper built above.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				global::System.GC.KeepAlive (baseClass);
				global::System.GC.KeepAlive (value);
			}
		}

	}
}
