using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Core.Theme
{
    public class Font : IFont
	{
		public string Name
		{
			get;
			set;
		}

		public FontSize FontSize
		{
			get;
			set;
		}

        public FontWeight FontWeight { get; set; } = FontWeight.Regular;
		/*
		 * A Monospace font is a font where every character has the same width.
		 */
		public bool IsMonoSpaced
		{
			get;
			set;
		}


		/// <summary>
		/// The fixed sizes are plain integers kept alongside the symbolic FontSize; this class
		/// never derives one from the other.
		/// </summary>
		public int FontSizeFixed
		{
			get;set;
		}


		public int FontSizeFixedSmall
		{
			get;set;
		}
	}
}
