/*
 * An empty response type with no members, so it carries no data back.
 */
namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
	public class CancelPayOrderResponse
	{
	}
}
