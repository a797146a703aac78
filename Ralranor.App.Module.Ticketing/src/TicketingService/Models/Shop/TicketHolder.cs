/*
 * Person named on a ticket: first and last name, birth date and salutation.
 */
using System;
using Ralranor.App.Module.Ticketing.Contracts.User;
// ReSharper disable ClassNeverInstantiated.Global

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Shop
{
	public class TicketHolder : ITicketHolder
	{
		public string FirstName { get; set; }
		public string LastName { get; set; }
		/// <summary>
		/// BirthDate is a non-nullable DateTime, so when unset it stays at DateTime.MinValue.
		/// </summary>
		public DateTime BirthDate { get; set; }
		public Salutations Salutation { get; set; }
	}
}
