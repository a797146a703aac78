using System;

namespace Ralranor.App.Module.Ticketing
{
	/// <summary>
	/// Configruation class for shopping cart.
	/// </summary>
	public class ShoppingCartConfig : IShoppingCartConfig
	{
		/// <summary>
		/// The maximum number of items that should appear in the shopping cart.
		/// </summary>
		public int MaxItemCount { get; set; } = Int32.MaxValue;
	}
}
