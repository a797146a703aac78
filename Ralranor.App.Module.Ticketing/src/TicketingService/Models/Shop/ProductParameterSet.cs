using System.Collections.Generic;
using Ralranor.App.Module.Ticketing.Contracts.Products;
// ReSharper disable ClassNeverInstantiated.Global

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Shop
{
	/// <summary>
	/// A set of product parameters held as a mutable list.
	/// </summary>
	public class ProductParameterSet : IProductParameterSet
	{
		public IList<IProductParameter> ProductParameters { get; set; }
	}
}
