/*
 * Represents text resources as enum members, checked against a registered set of enum types, and
 * can carry an optional tariff id. ProjectTextResourceTypes maps each member name to its enum
 * value; when two types share a name, the earlier type wins. TextResource is built only through
 * the implicit conversion from Enum or through TryParse. Both of those fetch the registered types
 * from CoreApp on first use and cache them in a static field. Key gives back the member name that
 * TryParse accepts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Core.ResourceTypes
{
	public class ProjectTextResourceTypes
	{
		readonly Dictionary<string, Enum> _lookup;
		readonly IEnumerable<Type> _types;

		public ProjectTextResourceTypes(IEnumerable<Type> types)
		{
			_types = types;
			_lookup = CreateLookup(types);
		}

		/// <summary>
		/// Loops over the types in order and skips a name that is already present, so the first
		/// enum that defines a member name owns it.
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

	public class TextResource : ITextResource
	{
		static ProjectTextResourceTypes _projectResourceTypes;

		TextResource(Enum value)
		{
			EnumValue = value;
		}

		public Enum EnumValue { get; }
		public string Key => EnumValue?.ToString();
		public string TariffId { get; private set; }

		public static TextResource NoResource => new TextResource(null);

		/// <summary>
		/// In debug mode an enum type that was not registered throws ArgumentOutOfRangeException.
		/// In other modes any enum is accepted without a check.
		/// </summary>
		public static implicit operator TextResource(Enum newValue)
		{
			if (_projectResourceTypes == null)
			{
				_projectResourceTypes = CoreApp.Resolve<ProjectTextResourceTypes>();
			}

			if (CoreApp.Resolve<Architecture.ICoreApp>()?.IsDebug == true)
			{
				if (_projectResourceTypes.IsSupported(newValue.GetType()))
				{
					return new TextResource(newValue);
				}
				else
				{
					throw new ArgumentOutOfRangeException($"TextResource -- Type: {newValue.GetType()} not provided");
				}
			}
			else
			{
				return new TextResource(newValue);
			}
		}

		/// <summary>
		/// This is the only place that sets TariffId. It converts the found enum through the
		/// implicit operator first, then stamps the given tariff id on the new instance.
		/// </summary>
		public static bool TryParse(string label, string tariffId, out TextResource imageResource)
		{
			if (_projectResourceTypes == null)
			{
				_projectResourceTypes = CoreApp.Resolve<ProjectTextResourceTypes>();
			}

			if (_projectResourceTypes.TryGetEnum(label, out var resultEnum))
			{
				imageResource = (TextResource)resultEnum;
				imageResource.TariffId = tariffId;
				return true;
			}

			imageResource = null;
			return false;
		}
	}
}
