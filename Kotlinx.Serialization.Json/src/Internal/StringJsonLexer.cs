/*
 * Binds a JVM lexer that tokenizes JSON held in a string, deriving from the abstract lexer
 * binding. The public constructor creates the Java object from a managed string; every other
 * member forwards to the JVM through the shared _members table, and the overrides use abstract
 * invocation so the JVM dispatches to the Java object's own implementation. Results cross back as
 * JNI values: strings and char sequences come from local references that the conversion takes
 * over, while tokens come back as signed bytes.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Json.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='StringJsonLexer']"
	[global::Android.Runtime.Register ("kotlinx/serialization/json/internal/StringJsonLexer", DoNotGenerateAcw=true)]
	public sealed class StringJsonLexer : global::Kotlinx.Serialization.Json.Internal.AbstractJsonLexer {
		/// <summary>
		/// One table per type, holding the Java class and the member IDs that every call below
		/// uses.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/json/internal/StringJsonLexer", typeof (StringJsonLexer));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType give the Java.Lang.Object base the Java class and
		/// managed type this binding stands for.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java lexer the runtime already holds instead of creating one; transfer says
		/// whether this wrapper owns the reference.
		/// </summary>
		internal StringJsonLexer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='StringJsonLexer']/constructor[@name='StringJsonLexer' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe StringJsonLexer (string source) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already attached to this wrapper, so a
			// second one must not be created.
			if (Handle != IntPtr.Zero)
				return;

			// Makes a JNI local reference to a new Java string holding source; it must be deleted
			// in the finally block whether construction succeeds or throws.
			var __p0 = JNIEnv.NewString (source);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (__p0);
				// StartCreateInstance and FinishCreateInstance together create the Java object and
				// run its one-string constructor; the handle has to be attached between the two so
				// the finish step can reach the Java object through this.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", ((object) this).GetType (), __args);
				// TransferLocalRef hands the local reference to this wrapper, which owns it from
				// here on, so it must not be deleted separately.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			} finally {
				// Frees only the string's local reference; the lexer object itself stays held by
				// this wrapper.
				JNIEnv.DeleteLocalRef (__p0);
			}
		}
		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='StringJsonLexer']/method[@name='getSource' and count(parameter)=0]"
		protected override unsafe global::Java.Lang.ICharSequence SourceFormatted {
			[global::Android.Runtime.Register ("getSource", "()Ljava/lang/CharSequence;", "")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getSource.()Ljava/lang/CharSequence;", this, null);
					// The source comes back as the JVM object wrapped as ICharSequence, not
					// converted to a .NET string, so each read of its characters crosses JNI
					// again.
					return global::Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='StringJsonLexer']/method[@name='canConsumeValue' and count(parameter)=0]"
		[global::Android.Runtime.Register ("canConsumeValue", "()Z", "")]
		public override unsafe bool CanConsumeValue ()
		{
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod ("canConsumeValue.()Z", this, null);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='StringJsonLexer']/method[@name='consumeKeyString' and count(parameter)=0]"
		[global::Android.Runtime.Register ("consumeKeyString", "()Ljava/lang/String;", "")]
		public override unsafe string? ConsumeKeyString ()
		{
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("consumeKeyString.()Ljava/lang/String;", this, null);
				// GetString converts the Java string and releases its local reference, so the
				// caller gets a plain .NET string.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='StringJsonLexer']/method[@name='consumeNextToken' and count(parameter)=0]"
		[global::Android.Runtime.Register ("consumeNextToken", "()B", "")]
		public override unsafe sbyte ConsumeNextToken ()
		{
			try {
				// JNI byte is signed, so token codes arrive as sbyte in the range -128..127.
				var __rm = _members.InstanceMethods.InvokeAbstractSByteMethod ("consumeNextToken.()B", this, null);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='StringJsonLexer']/method[@name='consumeNextToken' and count(parameter)=1 and parameter[1][@type='char']]"
		[global::Android.Runtime.Register ("consumeNextToken", "(C)V", "")]
		public override unsafe void ConsumeNextToken (char expected)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A C# char and a Java char are both UTF-16 code units, so expected passes through
				// unchanged.
				__args [0] = new JniArgumentValue (expected);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("consumeNextToken.(C)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='StringJsonLexer']/method[@name='prefetchOrEof' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("prefetchOrEof", "(I)I", "")]
		public override unsafe int PrefetchOrEof (int position)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// position goes out as a JNI int, and the returned int comes straight from the JVM
				// method with no translation.
				__args [0] = new JniArgumentValue (position);
				var __rm = _members.InstanceMethods.InvokeAbstractInt32Method ("prefetchOrEof.(I)I", this, __args);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='StringJsonLexer']/method[@name='skipWhitespaces' and count(parameter)=0]"
		[global::Android.Runtime.Register ("skipWhitespaces", "()I", "")]
		public override unsafe int SkipWhitespaces ()
		{
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractInt32Method ("skipWhitespaces.()I", this, null);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='StringJsonLexer']/method[@name='tryConsumeComma' and count(parameter)=0]"
		[global::Android.Runtime.Register ("tryConsumeComma", "()Z", "")]
		public override unsafe bool TryConsumeComma ()
		{
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod ("tryConsumeComma.()Z", this, null);
				return __rm;
			} finally {
			}
		}
	}
}
