/*
 * A group of product parameters, held in a list.
 */
using System.Collections.Generic;

namespace Ralranor.App.Module.Ticketing.Contracts.Products
{
    public interface IProductParameterSet
    {
        IList<IProductParameter> ProductParameters { get; }
    }
}
