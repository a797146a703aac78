/*
 * Personal data a ticket is bound to: the reference type, name, first name, birth date, gender,
 * and the identification medium's type and number.
 */
using System;
using Ralranor.App.Module.Ticketing.Contracts.Common;

namespace Ralranor.App.Module.Ticketing.Contracts.Products
{
    public interface IEntitlementReference
    {
        EntitlementReferenceType Type { get; }
        string Name { get; }
        string FirstName { get; }
        DateTime BirthDate { get; }
        Gender Gender { get; }
        IdentificationMediaType IDMEdiaType { get; }
        string IDMediaNumber { get; }
    }
}
