/*
 * A time span from Begin to End, both settable.
 */
using System;

namespace Ralranor.App.Module.Ticketing.Contracts.Products
{
    public interface ITimeFrame
    {
        DateTime Begin { get; set; }
        DateTime End { get; set; }               
    }
}
