/*
 * Wraps a single Order as the body of an entitlement response.
 */
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
	public class EntitlementResponse
	{
		public Order Order { get; set; }
	}
}
