/*
 * Holds one overall error text and a list of result strings for a mass refund.
 */
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.Refund
{
	public class MassRefundResponse
	{
		public string OverallError { get; set;}
		public List<string> SemikolonSeparatedResults { get; set; }
	}
}
