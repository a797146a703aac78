// Binding of kotlinx.serialization's SerializersModule and ContextualProvider (calls into Java go through stubs/Android).
using System;
using Android.Runtime;

namespace Kotlinx.Serialization.Modules {
	/// <summary>
	/// Binds the Java type for use from managed code; with DoNotGenerateAcw no Android callable
	/// wrapper is generated, so managed code only wraps existing Java instances of the class.
	/// </summary>
	[Register ("kotlinx/serialization/modules/SerializersModule", DoNotGenerateAcw=true)]
	public abstract class SerializersModule : global::Java.Lang.Object {
		/// <summary>
		/// The runtime calls this handle constructor to wrap a Java reference; transfer tells
		/// whether the managed object takes over the JNI handle, copies it or leaves it alone.
		/// </summary>
		protected SerializersModule (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Each Register gives the Java method name and its JNI signature, so a call reaches the
		/// matching Java method.
		/// </summary>
		[Register ("dumpTo", "(Lkotlinx/serialization/modules/SerializersModuleCollector;)V", "")]
		public abstract void DumpTo (global::Kotlinx.Serialization.Modules.ISerializersModuleCollector collector);

		[Register ("getContextual", "(Lkotlin/reflect/KClass;Ljava/util/List;)Lkotlinx/serialization/KSerializer;", "")]
		public abstract global::Kotlinx.Serialization.IKSerializer GetContextual (global::Kotlin.Reflect.IKClass kClass, global::System.Collections.Generic.IList<global::Kotlinx.Serialization.IKSerializer> typeArgumentsSerializers);

		/// <summary>
		/// This getPolymorphic and the next one share a Java name and differ only in the second
		/// parameter: a class-name string gives a deserialization strategy, an object value gives a
		/// serialization strategy.
		/// </summary>
		[Register ("getPolymorphic", "(Lkotlin/reflect/KClass;Ljava/lang/String;)Lkotlinx/serialization/DeserializationStrategy;", "")]
		public abstract global::Kotlinx.Serialization.IDeserializationStrategy GetPolymorphic (global::Kotlin.Reflect.IKClass baseClass, string serializedClassName);

		[Register ("getPolymorphic", "(Lkotlin/reflect/KClass;Ljava/lang/Object;)Lkotlinx/serialization/SerializationStrategy;", "")]
		public abstract global::Kotlinx.Serialization.ISerializationStrategy GetPolymorphic (global::Kotlin.Reflect.IKClass baseClass, global::Java.Lang.Object value);
	}

	/// <summary>
	/// Only the handle constructor is bound here, so managed code can hold a reference of this type
	/// but call nothing on it.
	/// </summary>
	[Register ("kotlinx/serialization/modules/ContextualProvider", DoNotGenerateAcw=true)]
	public abstract class ContextualProvider : global::Java.Lang.Object {
		protected ContextualProvider (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
