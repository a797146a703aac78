/*
 * Identity data attached to an entitlement: the reference type, the holder's names, birth date and
 * gender, and an identification medium with its number.
 */
using System;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Products;
// ReSharper disable ClassNeverInstantiated.Global

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Shop
{
	public class EntitlementReference : IEntitlementReference
	{
		public EntitlementReferenceType Type { get; set; }
		public string Name { get; set; }
		public string FirstName { get; set; }
		public DateTime BirthDate { get; set; }
		public Gender Gender { get; set; }
		/// <summary>
		/// The property name keeps its casing as declared: IDMEdiaType.
		/// </summary>
		public IdentificationMediaType IDMEdiaType { get; set; }
		public string IDMediaNumber { get; set; }
	}
}
