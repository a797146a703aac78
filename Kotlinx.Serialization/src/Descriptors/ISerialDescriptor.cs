/*
 * Exposes a Kotlin serialization descriptor to .NET, describing one serializable type and its
 * elements. Each member is tied by its Register attribute to a Java method name and JNI signature,
 * and the call is passed to the underlying Java object. The indexed members address elements by a
 * zero-based index below ElementsCount.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Lang.Annotation;
using Java.Interop;
using Kotlin;

namespace Kotlinx.Serialization.Descriptors
{
	/// <summary>
	/// The third argument names the invoker type used to wrap a Java object that implements the
	/// Kotlin interface when it crosses into .NET.
	/// </summary>
	[global::Android.Runtime.Register ("kotlinx/serialization/descriptors/SerialDescriptor", "", "Kotlinx.Serialization.Descriptors.ISerialDescriptorInvoker")]
	public interface ISerialDescriptor : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable {
		/// <summary>
		/// Holds the annotations on the described type itself; GetElementAnnotations gives those on
		/// a single element.
		/// </summary>
		IList<IAnnotation> Annotations { [global::Android.Runtime.Register ("getAnnotations", "()Ljava/util/List;", "GetGetAnnotationsHandler:Kotlinx.Serialization.Descriptors.ISerialDescriptorInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")] get; }

		/// <summary>
		/// Valid element indices run from 0 to ElementsCount - 1. A class with properties id and
		/// name reports 2, so index 2 is already out of range.
		/// </summary>
		int ElementsCount { [global::Android.Runtime.Register ("getElementsCount", "()I", "GetGetElementsCountHandler:Kotlinx.Serialization.Descriptors.ISerialDescriptorInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")] get; }

		bool IsInline { [global::Android.Runtime.Register ("isInline", "()Z", "GetIsInlineHandler:Kotlinx.Serialization.Descriptors.ISerialDescriptorInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")] get; }

		bool IsNullable { [global::Android.Runtime.Register ("isNullable", "()Z", "GetIsNullableHandler:Kotlinx.Serialization.Descriptors.ISerialDescriptorInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")] get; }

		global::Kotlinx.Serialization.Descriptors.SerialKind Kind { [global::Android.Runtime.Register ("getKind", "()Lkotlinx/serialization/descriptors/SerialKind;", "GetGetKindHandler:Kotlinx.Serialization.Descriptors.ISerialDescriptorInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")] get; }

		string SerialName { [global::Android.Runtime.Register ("getSerialName", "()Ljava/lang/String;", "GetGetSerialNameHandler:Kotlinx.Serialization.Descriptors.ISerialDescriptorInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")] get; }

		/// <summary>
		/// The signature (I)Ljava/util/List; takes a Java int index and returns a java.util.List,
		/// which surfaces here as IList.
		/// </summary>
		[global::Android.Runtime.Register ("getElementAnnotations", "(I)Ljava/util/List;", "GetGetElementAnnotations_IHandler:Kotlinx.Serialization.Descriptors.ISerialDescriptorInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		IList<IAnnotation> GetElementAnnotations (int index);

		[global::Android.Runtime.Register ("getElementDescriptor", "(I)Lkotlinx/serialization/descriptors/SerialDescriptor;", "GetGetElementDescriptor_IHandler:Kotlinx.Serialization.Descriptors.ISerialDescriptorInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		global::Kotlinx.Serialization.Descriptors.ISerialDescriptor GetElementDescriptor (int index);

		/// <summary>
		/// Inverse of GetElementName: in the two-property example, GetElementIndex("name") gives 1
		/// and GetElementName(1) gives "name". A name that matches no element yields the library's
		/// unknown-name constant rather than an exception.
		/// </summary>
		[global::Android.Runtime.Register ("getElementIndex", "(Ljava/lang/String;)I", "GetGetElementIndex_Ljava_lang_String_Handler:Kotlinx.Serialization.Descriptors.ISerialDescriptorInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		int GetElementIndex (string name);

		/// <summary>
		/// The return type is nullable, so a caller should check for null before using the name.
		/// </summary>
		[global::Android.Runtime.Register ("getElementName", "(I)Ljava/lang/String;", "GetGetElementName_IHandler:Kotlinx.Serialization.Descriptors.ISerialDescriptorInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		string? GetElementName (int index);

		/// <summary>
		/// True when the element may be missing from the input, so a decoder can skip it and the
		/// element keeps its default.
		/// </summary>
		[global::Android.Runtime.Register ("isElementOptional", "(I)Z", "GetIsElementOptional_IHandler:Kotlinx.Serialization.Descriptors.ISerialDescriptorInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		bool IsElementOptional (int index);
	}
}
