/*
 * A plain, settable implementation of IEntitlementReference that the payment tests fill in to feed
 * reference data such as names and gender into traveller-data building.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Products;

namespace Ralranor.Tests.Payment
{
    public class EntitlementReference : IEntitlementReference
    {
        /// <summary>
        /// The tests shown set only FirstName, Name and Gender, so the other properties keep their
        /// default values.
        /// </summary>
        public EntitlementReferenceType Type { get; set; }
        public string Name { get; set; }
        public string FirstName { get; set; }
        public DateTime BirthDate { get; set; }
        public Gender Gender { get; set; }
        public IdentificationMediaType IDMEdiaType { get; set; }
        public string IDMediaNumber { get; set; }
    }
}
