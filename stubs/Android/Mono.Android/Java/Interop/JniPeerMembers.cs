// Stand-in for Java.Interop's JniPeerMembers and JniType (Android host; see README "Stand-ins").
using System;

namespace Java.Interop {
	/// <summary>
	/// The Java members of one bound type. It keeps the Java type name and the managed type; each
	/// call into Java throws NotSupportedException naming the member, as there is no Java VM here.
	/// </summary>
	public unsafe class JniPeerMembers {
		public JniPeerMembers (string jniPeerTypeName, Type managedPeerType)
		{
			JniPeerTypeName = jniPeerTypeName;
			ManagedPeerType = managedPeerType;
			JniPeerType = new JniType (jniPeerTypeName);
			InstanceMethods = new JniInstanceMethods (this);
			StaticMethods = new JniStaticMethods (this);
			InstanceFields = new JniInstanceFields (this);
			StaticFields = new JniStaticFields (this);
		}

		public string JniPeerTypeName { get; }
		public Type ManagedPeerType { get; }
		public JniType JniPeerType { get; }
		public JniInstanceMethods InstanceMethods { get; }
		public JniStaticMethods StaticMethods { get; }
		public JniInstanceFields InstanceFields { get; }
		public JniStaticFields StaticFields { get; }

		/// <summary>
		/// Every member below returns this exception instead of calling through JNI as Java.Interop
		/// does; the message joins the Java type name and the member with a dot, so type T and
		/// member M give a message that starts with T.M.
		/// </summary>
		internal static NotSupportedException NoJava (string typeName, string member) =>
			new NotSupportedException ($"{typeName}.{member}: the Android stand-in cannot call into Java.");

		NotSupportedException NoJava (string member) => NoJava (JniPeerTypeName, member);

		public sealed class JniInstanceMethods {
			readonly JniPeerMembers m;
			internal JniInstanceMethods (JniPeerMembers members) { m = members; }

			/// <summary>
			/// Constructors name themselves in the message as &lt;init&gt; followed by their
			/// signature, so a bound constructor that reaches this path fails before any Java
			/// object is created.
			/// </summary>
			public JniObjectReference StartCreateInstance (string constructorSignature, Type declaringType, JniArgumentValue* parameters) => throw m.NoJava ("<init>" + constructorSignature);
			public void FinishCreateInstance (string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) => throw m.NoJava ("<init>" + constructorSignature);

			public JniObjectReference InvokeAbstractObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw m.NoJava (encodedMember);
			public bool InvokeAbstractBooleanMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw m.NoJava (encodedMember);
			public sbyte InvokeAbstractSByteMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw m.NoJava (encodedMember);
			public int InvokeAbstractInt32Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw m.NoJava (encodedMember);
			public void InvokeAbstractVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw m.NoJava (encodedMember);

			public JniObjectReference InvokeNonvirtualObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw m.NoJava (encodedMember);
			public bool InvokeNonvirtualBooleanMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw m.NoJava (encodedMember);
			public int InvokeNonvirtualInt32Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw m.NoJava (encodedMember);
			public void InvokeNonvirtualVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw m.NoJava (encodedMember);

			public JniObjectReference InvokeVirtualObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw m.NoJava (encodedMember);
			public bool InvokeVirtualBooleanMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw m.NoJava (encodedMember);
			public sbyte InvokeVirtualSByteMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw m.NoJava (encodedMember);
			public char InvokeVirtualCharMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw m.NoJava (encodedMember);
			public short InvokeVirtualInt16Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw m.NoJava (encodedMember);
			public long InvokeVirtualInt64Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw m.NoJava (encodedMember);
			public float InvokeVirtualSingleMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw m.NoJava (encodedMember);
			public double InvokeVirtualDoubleMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw m.NoJava (encodedMember);
			public int InvokeVirtualInt32Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw m.NoJava (encodedMember);
			public void InvokeVirtualVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw m.NoJava (encodedMember);
		}

		public sealed class JniStaticMethods {
			readonly JniPeerMembers m;
			internal JniStaticMethods (JniPeerMembers members) { m = members; }

			public JniObjectReference InvokeObjectMethod (string encodedMember, JniArgumentValue* parameters) => throw m.NoJava (encodedMember);
			public bool InvokeBooleanMethod (string encodedMember, JniArgumentValue* parameters) => throw m.NoJava (encodedMember);
			public int InvokeInt32Method (string encodedMember, JniArgumentValue* parameters) => throw m.NoJava (encodedMember);
			public long InvokeInt64Method (string encodedMember, JniArgumentValue* parameters) => throw m.NoJava (encodedMember);
			public float InvokeSingleMethod (string encodedMember, JniArgumentValue* parameters) => throw m.NoJava (encodedMember);
			public double InvokeDoubleMethod (string encodedMember, JniArgumentValue* parameters) => throw m.NoJava (encodedMember);
			public void InvokeVoidMethod (string encodedMember, JniArgumentValue* parameters) => throw m.NoJava (encodedMember);
		}

		public sealed class JniInstanceFields {
			readonly JniPeerMembers m;
			internal JniInstanceFields (JniPeerMembers members) { m = members; }

			public JniObjectReference GetObjectValue (string encodedMember, IJavaPeerable self) => throw m.NoJava (encodedMember);
			public char GetCharValue (string encodedMember, IJavaPeerable self) => throw m.NoJava (encodedMember);
			public void SetValue (string encodedMember, IJavaPeerable self, char value) => throw m.NoJava (encodedMember);
			public void SetValue (string encodedMember, IJavaPeerable self, JniObjectReference value) => throw m.NoJava (encodedMember);
		}

		public sealed class JniStaticFields {
			readonly JniPeerMembers m;
			internal JniStaticFields (JniPeerMembers members) { m = members; }

			public JniObjectReference GetObjectValue (string encodedMember) => throw m.NoJava (encodedMember);
		}
	}

	/// <summary>A Java class by name. Its class reference lives in a Java VM, which the stand-in lacks.</summary>
	public sealed class JniType {
		/// <summary>
		/// The name is only stored here, while Java.Interop's JniType looks the class up in the
		/// Java VM and fails for an unknown name, which never happens here.
		/// </summary>
		public JniType (string name) { Name = name; }

		public string Name { get; }
		public JniObjectReference PeerReference => throw JniPeerMembers.NoJava (Name, "class reference");
	}
}
