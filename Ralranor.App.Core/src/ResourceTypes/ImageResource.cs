/*
 * Represents image resources as enum members, checked against a registered set of enum types.
 * ProjectImageResourceTypes builds a map from member name to enum value, taking the enum types in
 * the order given. ImageResource wraps one enum value and is created only through the implicit
 * conversion from Enum or through TryParse. Both of those fetch the registered types from CoreApp
 * on first use and keep them in a static field for all later calls. TryParse turns a name into an
 * enum through the map and then goes through the same conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralranor.App.Core.ResourceTypes
{
	public class ProjectImageResourceTypes
	{
		readonly Dictionary<string, Enum> _lookup;
		readonly IEnumerable<Type> _types;

		public ProjectImageResourceTypes(IEnumerable<Type> types)
		{
			_types = types;
			_lookup = CreateLookup(types);
		}

		/// <summary>
		/// Walks every member of every type with Enum.GetValues, which throws for a type that is
		/// not an enum. On a duplicate name the earlier type wins: if two enums both have a member
		/// "Logo", the map keeps the first one.
		/// </summary>
		private Dictionary<string, Enum> CreateLookup(IEnumerable<Type> types)
		{
			var result = new Dictionary<string, Enum>();

			foreach (var type in types)
			{
				foreach (var value in Enum.GetValues(type))
				{
					var label = value.ToString();

					if (!result.ContainsKey(label))
					{
						result.Add(value.ToString(), (Enum)value);
					}
				}
			}

			return result;
		}

		public bool IsSupported(Type type)
		{
			// A linear scan that needs the exact type, so only the enum types passed to the
			// constructor count as supported.
			return _types.Any(t => t == type);
		}

		public bool TryGetEnum(string label, out Enum resultEnum)
		{
			if (label != null && _lookup.ContainsKey(label))
			{
				resultEnum = _lookup[label];
				return true;
			}

			resultEnum = null;
			return false;
		}
	}

	public class ImageResource
	{
		static ProjectImageResourceTypes _projectResourceTypes;

		ImageResource(Enum value)
		{
			EnumValue = value;
		}

		public Enum EnumValue { get; }

		public bool ResourceIsSet => EnumValue != null;

		public static ImageResource NoResource => new ImageResource(null);

		/// <summary>
		/// The registered type check runs only when the app reports IsDebug; in any other mode
		/// every enum value is wrapped without a check.
		/// </summary>
		public static implicit operator ImageResource(Enum newValue)
		{
			if (_projectResourceTypes == null)
			{
				_projectResourceTypes = CoreApp.Resolve<ProjectImageResourceTypes>();
			}

			if (CoreApp.Resolve<Architecture.ICoreApp>()?.IsDebug == true)
			{
				if (_projectResourceTypes.IsSupported(newValue.GetType()))
				{
					return new ImageResource(newValue);
				}
				else
				{
					throw new ArgumentOutOfRangeException($"ImageResource -- Type: {newValue.GetType()} not provided");
				}
			}
			else
			{
				return new ImageResource(newValue);
			}
		}

		public static bool TryParse(string label, out ImageResource imageResource)
		{
			if (_projectResourceTypes == null)
			{
				_projectResourceTypes = CoreApp.Resolve<ProjectImageResourceTypes>();
			}

			if (_projectResourceTypes.TryGetEnum(label, out var resultEnum))
			{
				// Goes through the implicit operator, so the debug check still runs; it passes
				// because the value came from a registered type.
				imageResource = (ImageResource)resultEnum;
				return true;
			}

			imageResource = null;
			return false;
		}
	}
}
