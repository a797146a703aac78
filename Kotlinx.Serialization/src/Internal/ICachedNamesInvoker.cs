/*
 * Exposes the Java interface kotlinx.serialization.internal.CachedNames to .NET as one read-only
 * property that returns its serial names as strings.
 */
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Internal;

[Register("kotlinx/serialization/internal/CachedNames", "", "Kotlinx.Serialization.Internal.ICachedNamesInvoker")]
public partial interface ICachedNames
{
	// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/interface[@name='CachedNames']/method[@name='getSerialNames' and count(parameter)=0]"
	global::System.Collections.Generic.ICollection<string> SerialNames {
		// The getter binds to Java getSerialNames, which returns a java.util.Set, but .NET sees it
		// as ICollection<string>; the handler comes from ICachedNamesInvoker.
		[Register ("getSerialNames", "()Ljava/util/Set;", "GetGetSerialNamesHandler:Kotlinx.Serialization.Internal.ICachedNamesInvoker, Ralranor.App.Bindings.KotlinX.Serialization.Core")]
		get;
	}

}
