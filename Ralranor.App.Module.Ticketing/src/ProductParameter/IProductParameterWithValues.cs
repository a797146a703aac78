using System;
using System.Collections.Generic;

namespace Ralranor.App.Module.Ticketing.ProductParameter
{
    /// <summary>
    /// ProductParameter that can have selectable values
    /// </summary>
    /// <typeparam name="T">Type of possible selectable values</typeparam>
    public interface IProductParameterWithValues<T> where T : IParameterValue
    {
        /// <summary>
        /// List of all possible values for the productParameter
        /// </summary>
        List<T> PossibleValues { get; set; }

        /// <summary>
        /// FilteredValues are all values, which fit to the selections of the customer
        /// </summary>
        List<T> FilteredValues { get; set; }

        /// <summary>
        /// Values grouped under a heading string for display, each group with its own list of
        /// values.
        /// </summary>
        List<(string, List<T>)> GroupedValues { get; set; }

        /// <summary>
        /// Setting a value may change the parameter's IsEmpty and Icon.
        /// </summary>
        T SelectedValue { get; set; }
    }
}
