using System;
using Android.Runtime;

namespace Kotlinx.Serialization.Modules {
	/// <summary>
	/// <para>It is important to distinct multiple entities here:
	///  <list><item> concrete generated SerializersModule is "polymorphic module". To be serializable any class, including polymorphic modules,
	///  should be registered in a parent serializers module (or inside a root mdoule).</item><item> serializer open polymorphism on is registered inside the one of polymorphic modules.
	///  They are covered by this DSL, as well as default deserializer factory.</item></list></para><para>Instances of this interface are created only inside SerializersModule { } builder.
	///  PolymorphicModuleBuilder is a mutable part of SerializersModule during its construction.
	/// </para>
	/// </summary>
	/// <java-name>kotlinx/serialization/modules/PolymorphicModuleBuilder</java-name>
	[Register ("kotlinx/serialization/modules/PolymorphicModuleBuilder", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new [] { "Base" })]
	public sealed class PolymorphicModuleBuilder : global::Java.Lang.Object {

		// Binding data for the Java class, shared by all instances. The string-keyed method calls
		// below are resolved through it.
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/modules/PolymorphicModuleBuilder", typeof (PolymorphicModuleBuilder));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// There is no public constructor. Instances come only from existing Java references,
		// matching the summary's rule that only the SerializersModule builder creates them.
		internal PolymorphicModuleBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.modules']/class[@name='PolymorphicModuleBuilder']/method[@name='default' and count(parameter)=1 and parameter[1][@type='kotlin.jvm.functions.Function1&lt;? super java.lang.String, ? extends kotlinx.serialization.DeserializationStrategy&lt;? extends Base>>']"
		[Register ("default", "(Lkotlin/jvm/functions/Function1;)V", "")]
		public unsafe void Default (global::Kotlin.Jvm.Functions.IFunction1? defaultSerializerProvider)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((defaultSerializerProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) defaultSerializerProvider).Handle);
				// The call is non-virtual because the class is sealed. The method is found by name
				// plus JNI signature, so both must match the Java method exactly.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("default.(Lkotlin/jvm/functions/Function1;)V", this, __args);
			} finally {
				// Keeps the managed peer reachable until the Java call returns, so its handle is
				// not released while Java is still using it.
				GC.KeepAlive (defaultSerializerProvider);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.modules']/class[@name='PolymorphicModuleBuilder']/method[@name='subclass' and count(parameter)=2 and parameter[1][@type='kotlin.reflect.KClass&lt;T>'] and parameter[2][@type='kotlinx.serialization.KSerializer&lt;T>']"
		[Register ("subclass", "(Lkotlin/reflect/KClass;Lkotlinx/serialization/KSerializer;)V", "")]
		[global::Java.Interop.JavaTypeParameters (new [] { "T extends Base" })]
		public unsafe void Subclass (global::Kotlin.Reflect.IKClass? subclass, global::Kotlinx.Serialization.IKSerializer? serializer)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				// A null subclass or serializer reaches Java as a null reference. Whether that is
				// accepted is decided on the Java side.
				__args [0] = new global::Java.Interop.JniArgumentValue ((subclass == null) ? IntPtr.Zero : ((global::Java.Lang.Object) subclass).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue ((serializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) serializer).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("subclass.(Lkotlin/reflect/KClass;Lkotlinx/serialization/KSerializer;)V", this, __args);
			} finally {
				GC.KeepAlive (subclass);
				GC.KeepAlive (serializer);
			}
		}
	}
}
