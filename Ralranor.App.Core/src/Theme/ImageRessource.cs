using System.Collections.Generic;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Core.Theme
{
    public class ImageRessource : IImage
	{
		/// <summary>
		/// Registers the instance in a shared registry keyed by the upper-cased name, so "Logo" and
		/// "LOGO" map to one entry and the last one constructed wins.
		/// </summary>
		public ImageRessource(string name)
		{
			Name = name;
			AllRessources[name.ToUpper()] = this;
		}

		public string Name
		{
			get; 
		}

		public bool IsTintable
		{
			get;
			set;
		}

		static Dictionary<string, IImage> AllRessources = new Dictionary<string, IImage>();

		/// <summary>
		/// Returns the image that matches the given Name
		/// </summary>
		/// <returns>The image that matches the name or null if nothing can be found.</returns>
		/// <param name="name">The name of the image</param>
		public static IImage TryGetValue(string name)
		{
			if (name == null)
				return null;
			IImage image;
			// Lookups upper-case the name the same way as registration, so matching ignores case.
			if (AllRessources.TryGetValue(name.ToUpper(), out image))
			{
				return image;
			}
			return null;
		}
	}
}
