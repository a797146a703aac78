/*
 * Holds the identifiers, an untyped model and the search date for a product lookup; ProductItem is
 * left out of Newtonsoft.Json serialization.
 */
using System;

namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
	public class BaseProductRequest
	{
		public string ProductIdentExternal { get; set; }
		public string PriceLevelIdentExternal { get; set; }
		public object TypedModel { get; set; }
		public DateTime ProductSearchDate { get; set; }
		[Newtonsoft.Json.JsonIgnore]
		public object ProductItem { get; set; }
	}
}
