// Stand-in for Mono.Android's Android.Views.LayoutInflater and InflateException (Android host; see README "Stand-ins").
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;

namespace Android.Views {
	/// <summary>
	/// Builds a view tree from a part's layout file (Resources/layout/name.xml beside the program):
	/// each element makes the view class it names, handed the element's attributes (id, tag, text);
	/// a group gets its child elements as children. Nothing is measured or drawn.
	/// </summary>
	[Register ("android/view/LayoutInflater", DoNotGenerateAcw = true)]
	public class LayoutInflater : Java.Lang.Object {
		static readonly ConcurrentDictionary<string, Type> viewTypes = new ConcurrentDictionary<string, Type> ();

		public LayoutInflater (Context context) { Context = context; }

		public virtual Context Context { get; }

		public static LayoutInflater From (Context context) => new LayoutInflater (context);

		public virtual View Inflate (int resource, ViewGroup root) => Inflate (resource, root, root != null);

		public virtual View Inflate (int resource, ViewGroup root, bool attachToRoot)
		{
			var layout = ResourceTable.LoadLayout (resource, out var table);
			if (layout.Name.LocalName == "merge") {
				if (root == null || !attachToRoot)
					throw new InflateException ("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
				AddChildren (layout, root, table);
				return root;
			}
			var view = Build (layout, table);
			if (root != null && attachToRoot) {
				root.AddView (view);
				return root;
			}
			return view;
		}

		View Build (XElement element, Type table)
		{
			if (element.Name.LocalName == "include") {
				var name = element.Attribute ("layout")?.Value?.Split ('/').Last ();
				return Build (ResourceTable.LoadLayout (ResourceTable.GetValue (table, "Layout", name), out var included), included);
			}
			var type = ViewType (element.Name.LocalName)
				?? throw new InflateException ($"Binary XML: Error inflating class {element.Name.LocalName}");
			var attrs = new LayoutAttributeSet (element, table);
			var view = type.GetConstructor (new [] { typeof (Context), typeof (IAttributeSet) }) != null
				? (View) Activator.CreateInstance (type, Context, attrs)
				: (View) Activator.CreateInstance (type, Context);
			if (view is ViewGroup group)
				AddChildren (element, group, table);
			return view;
		}

		void AddChildren (XElement element, ViewGroup group, Type table)
		{
			foreach (var child in element.Elements ())
				group.AddView (Build (child, table));
		}

		/// <summary>
		/// A plain name is an Android widget or view (TextView); a dotted one is a Java class name the
		/// bindings register (androidx.recyclerview.widget.RecyclerView) or a managed widget's full name.
		/// </summary>
		static Type ViewType (string name) => viewTypes.GetOrAdd (name, n => {
			if (!n.Contains ('.'))
				return typeof (View).Assembly.GetType ("Android.Widget." + n) ?? typeof (View).Assembly.GetType ("Android.Views." + n);
			var javaName = n.Replace ('.', '/');
			return AppDomain.CurrentDomain.GetAssemblies ()
				.Where (a => !a.IsDynamic)
				.SelectMany (a => { try { return a.GetTypes (); } catch (ReflectionTypeLoadException e) { return e.Types.Where (t => t != null).ToArray (); } })
				.FirstOrDefault (t => typeof (View).IsAssignableFrom (t)
					&& (string.Equals (t.FullName, n, StringComparison.OrdinalIgnoreCase)
						|| t.GetCustomAttribute<RegisterAttribute> (false)?.Name == javaName));
		});

		/// <summary>A layout element's attributes; an id names a field of the layout's own part's Resource.Id.</summary>
		sealed class LayoutAttributeSet : Java.Lang.Object, IAttributeSet {
			readonly XElement element;
			readonly Type table;

			public LayoutAttributeSet (XElement element, Type table)
			{
				this.element = element;
				this.table = table;
			}

			public int AttributeCount => element.Attributes ().Count ();

			public string GetAttributeValue (string namespaceURI, string name) =>
				element.Attribute (XName.Get (name, namespaceURI ?? string.Empty))?.Value;

			public int GetIdAttributeResourceValue (int defaultValue)
			{
				var id = GetAttributeValue (View.AndroidNamespace, "id");
				if (id == null)
					return defaultValue;
				var value = ResourceTable.GetValue (table, "Id", id.Split ('/').Last ());
				return value != 0 ? value : defaultValue;
			}
		}
	}

	[Register ("android/view/InflateException", DoNotGenerateAcw = true)]
	public class InflateException : Exception {
		public InflateException (string message) : base (message) {}
	}
}
