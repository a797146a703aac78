/*
 * Shapes a purchase statistics report in nested levels: the response holds its creation time and a
 * list of days, each day holds per-class details with count, sum and average time, and errors are
 * grouped by key into ErrorCategory, which lists affected orders both as ids and as AffectedOrder
 * records with price and error details.
 */
using System;
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.Statistics
{
	public class AffectedOrder
	{
		public string OrderNumber { get; set; }
		public string PspCustomerId { get; set; }
		public string PayMethod { get; set; }
		public string ErrorText { get; set; }
		public string ErrorCode { get; set; }
		public string RefundResult { get; set; }
		public decimal Price { get; set; }
	}

	public class ErrorCategory
	{
		public string Summary { get; set; }
		public int Count { get; set; }
		public decimal Sum { get; set; }
		public IEnumerable<AffectedOrder> AffectedOrderDeails { get; set; }
		public IEnumerable<string> AffectedOrders { get; set; }
	}

	public class PurchaseClassDetails
	{
		/// <summary>
		/// Errors starts as an empty dictionary so categories can be added at once, while
		/// PayMethods and Summary start null.
		/// </summary>
		public PurchaseClassDetails()
		{
			Errors = new Dictionary<string, ErrorCategory>();
		}

		public string Error { get; set; }
		public int AverageOverallTime { get; set; }
		public int Count { get; set; }
		public decimal Sum { get; set; }
		public IDictionary<string, ErrorCategory> Errors { get; set; }
		public IEnumerable<string> PayMethods { get; set; }
		public IDictionary<string, string> Summary { get; set; }
	}

	public class PurchaseStatistic
	{
		public DateTime Day { get; set; }
		public IEnumerable<PurchaseClassDetails> Results { get; set; }
	}

	public class PurchaseStatisticsResponse
	{
		public long TimeToCreate { get; set; }
		public IEnumerable<PurchaseStatistic> Statistics { get; set; }
	}
}
