// Binding of kotlinx.serialization.json's internal AbstractJsonLexer, Composer, JsonStringBuilder and the tree encoder/decoder bases (calls into Java go through stubs/Android).
using System;
using Android.Runtime;

namespace Kotlinx.Serialization.Json.Internal {
	/// <summary>
	/// Wraps the Java class named in Register; DoNotGenerateAcw=true means no Android callable
	/// wrapper is produced for this type, so Java only ever sees the existing Java class.
	/// </summary>
	[Register ("kotlinx/serialization/json/internal/AbstractJsonLexer", DoNotGenerateAcw=true)]
	public abstract class AbstractJsonLexer : global::Java.Lang.Object {
		/// <summary>
		/// Wraps an existing Java object reference; transfer tells the base class whether to take
		/// over that reference, copy it or leave it alone.
		/// </summary>
		protected AbstractJsonLexer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Maps to the Java getter getSource; the third Register argument names the connector
		/// through which a call from Java reaches a managed override of this member.
		/// </summary>
		protected abstract global::Java.Lang.ICharSequence SourceFormatted {
			[Register ("getSource", "()Ljava/lang/CharSequence;", "GetGetSourceHandler")]
			get;
		}

		[Register ("canConsumeValue", "()Z", "GetCanConsumeValueHandler")]
		public abstract bool CanConsumeValue ();

		[Register ("consumeKeyString", "()Ljava/lang/String;", "GetConsumeKeyStringHandler")]
		public abstract string ConsumeKeyString ();

		/// <summary>
		/// Java byte is signed, so the ()B token arrives as sbyte in the range -128 to 127.
		/// </summary>
		[Register ("consumeNextToken", "()B", "GetConsumeNextTokenHandler")]
		public abstract sbyte ConsumeNextToken ();

		/// <summary>
		/// This overload has the (C)V signature: it takes one UTF-16 char and returns nothing,
		/// unlike the byte-returning overload above.
		/// </summary>
		[Register ("consumeNextToken", "(C)V", "GetConsumeNextToken_CHandler")]
		public abstract void ConsumeNextToken (char expected);

		[Register ("prefetchOrEof", "(I)I", "GetPrefetchOrEof_IHandler")]
		public abstract int PrefetchOrEof (int position);

		[Register ("skipWhitespaces", "()I", "GetSkipWhitespacesHandler")]
		public abstract int SkipWhitespaces ();

		[Register ("tryConsumeComma", "()Z", "GetTryConsumeCommaHandler")]
		public abstract bool TryConsumeComma ();
	}

	[Register ("kotlinx/serialization/json/internal/Composer", DoNotGenerateAcw=true)]
	public class Composer : global::Java.Lang.Object {
		/// <summary>
		/// Only wraps an existing Java reference; no constructor here creates a new Java Composer.
		/// </summary>
		protected Composer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[Register ("kotlinx/serialization/json/internal/JsonStringBuilder", DoNotGenerateAcw=true)]
	public sealed class JsonStringBuilder : global::Java.Lang.Object {
		/// <summary>
		/// The constructor is internal and the class is sealed, so instances come only from Java
		/// references wrapped inside this assembly.
		/// </summary>
		internal JsonStringBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	/// <summary>Base of JsonTreeEncoder: encodes into a JsonElement tree.</summary>
	[Register ("kotlinx/serialization/json/internal/AbstractJsonTreeEncoder", DoNotGenerateAcw=true)]
	public abstract class AbstractJsonTreeEncoder : global::Kotlinx.Serialization.Encoding.AbstractEncoder {
		protected AbstractJsonTreeEncoder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Abstract read-only property tied to the Java getter getCurrent; each subclass supplies
		/// the JsonElement it returns.
		/// </summary>
		public abstract global::Kotlinx.Serialization.Json.JsonElement Current {
			[Register ("getCurrent", "()Lkotlinx/serialization/json/JsonElement;", "GetGetCurrentHandler")]
			get;
		}

		/// <summary>
		/// Abstract; the JNI signature (String, JsonElement) returning void must match the Java
		/// method exactly, or the connector cannot bind.
		/// </summary>
		[Register ("putElement", "(Ljava/lang/String;Lkotlinx/serialization/json/JsonElement;)V", "GetPutElement_Ljava_lang_String_Lkotlinx_serialization_json_JsonElement_Handler")]
		public abstract void PutElement (string key, global::Kotlinx.Serialization.Json.JsonElement element);
	}

	/// <summary>Base of JsonTreeDecoder: decodes from a JsonElement tree.</summary>
	[Register ("kotlinx/serialization/json/internal/AbstractJsonTreeDecoder", DoNotGenerateAcw=true)]
	public abstract class AbstractJsonTreeDecoder : global::Kotlinx.Serialization.Encoding.AbstractDecoder {
		protected AbstractJsonTreeDecoder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Protected abstract lookup from a string tag to a JsonElement, tied to the Java method
		/// currentElement.
		/// </summary>
		[Register ("currentElement", "(Ljava/lang/String;)Lkotlinx/serialization/json/JsonElement;", "GetCurrentElement_Ljava_lang_String_Handler")]
		protected abstract global::Kotlinx.Serialization.Json.JsonElement CurrentElement (string tag);
	}
}
