using System;
using Android.Runtime;
using Java.Interop;
using Kotlin.Jvm.Functions;
using Kotlin.Reflect;

namespace Kotlinx.Serialization.Modules;

[Register("kotlinx/serialization/modules/SerializersModuleCollector", "", "Kotlinx.Serialization.Modules.ISerializersModuleCollectorInvoker")]
[global::Java.Interop.JavaTypeParameters (new global::System.String [] {"T", "Base", "Sub"})]
public partial interface ISerializersModuleCollector : IJavaObject, IDisposable, IJavaPeerable
{
	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.modules']/interface[@name='SerializersModuleCollector']/method[@name='contextual' and count(parameter)=2 and parameter[1][@type='kotlin.reflect.KClass&lt;T&gt;'] and parameter[2][@type='kotlin.jvm.functions.Function1&lt;java.util.List&lt;? extends kotlinx.serialization.KSerializer&lt;?&gt;&gt;,kotlinx.serialization.KSerializer&lt;? extends T&gt;&gt;']]"
	[Register ("contextual", "(Lkotlin/reflect/KClass;Lkotlin/jvm/functions/Function1;)V", "GetContextual_Lkotlin_reflect_KClass_Lkotlin_jvm_functions_Function1_Handler:Kotlinx.Serialization.Modules.ISerializersModuleCollectorInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	[global::Java.Interop.JavaTypeParameters (new global::System.String [] {"T"})]
	void Contextual (IKClass kClass, IFunction1 provider);

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.modules']/interface[@name='SerializersModuleCollector']/method[@name='contextual' and count(parameter)=2 and parameter[1][@type='kotlin.reflect.KClass&lt;T&gt;'] and parameter[2][@type='kotlinx.serialization.KSerializer&lt;T&gt;']]"
	[Register ("contextual", "(Lkotlin/reflect/KClass;Lkotlinx/serialization/KSerializer;)V", "GetContextual_Lkotlin_reflect_KClass_Lkotlinx_serialization_KSerializer_Handler:Kotlinx.Serialization.Modules.ISerializersModuleCollectorInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	[global::Java.Interop.JavaTypeParameters (new global::System.String [] {"T"})]
	void Contextual (IKClass kClass, IKSerializer serializer);

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.modules']/interface[@name='SerializersModuleCollector']/method[@name='polymorphic' and count(parameter)=3 and parameter[1][@type='kotlin.reflect.KClass&lt;Base&gt;'] and parameter[2][@type='kotlin.reflect.KClass&lt;Sub&gt;'] and parameter[3][@type='kotlinx.serialization.KSerializer&lt;Sub&gt;']]"
	[Register ("polymorphic", "(Lkotlin/reflect/KClass;Lkotlin/reflect/KClass;Lkotlinx/serialization/KSerializer;)V", "GetPolymorphic_Lkotlin_reflect_KClass_Lkotlin_reflect_KClass_Lkotlinx_serialization_KSerializer_Handler:Kotlinx.Serialization.Modules.ISerializersModuleCollectorInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	[global::Java.Interop.JavaTypeParameters (new global::System.String [] {"Base", "Sub extends Base"})]
	void Polymorphic (IKClass baseClass, IKClass actualClass, IKSerializer actualSerializer);

	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.modules']/interface[@name='SerializersModuleCollector']/method[@name='polymorphicDefault' and count(parameter)=2 and parameter[1][@type='kotlin.reflect.KClass&lt;Base&gt;'] and parameter[2][@type='kotlin.jvm.functions.Function1&lt;java.lang.String,kotlinx.serialization.DeserializationStrategy&lt;? extends Base&gt;&gt;']]"
	[Register ("polymorphicDefault", "(Lkotlin/reflect/KClass;Lkotlin/jvm/functions/Function1;)V", "GetPolymorphicDefault_Lkotlin_reflect_KClass_Lkotlin_jvm_functions_Function1_Handler:Kotlinx.Serialization.Modules.ISerializersModuleCollectorInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
	[global::Java.Interop.JavaTypeParameters (new global::System.String [] {"Base"})]
	void PolymorphicDefault (IKClass baseClass, IFunction1 defaultSerializerProvider);
}
