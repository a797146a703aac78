/*
 * A user's pay method: id, info, holder, expiry date, type and mode, plus a prepaid amount that
 * can be updated and its currency.
 */
using System;

namespace Ralranor.App.Module.Ticketing.Contracts.Payment
{
    public interface IPayMethod
    {        
        string Id { get; }

        string Info { get; }

        string Holder { get; }        

        DateTime ValidTo { get; }

        PayMethodType Type { get; }

        PayMethodMode Mode { get; }

        decimal PrepaidAmount { get; set; }

        string PrepaidCurrency { get; }
    }
}
