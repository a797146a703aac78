/*
 * Stores a product parameter, its display fields and its lists of values as a database entry and
 * rebuilds the ProductParameterApp from it. Values are held as ParameterValueAppDatabaseEntry
 * objects and converted one at a time. On the way in each goes through FromParameterValue, and on
 * the way out each uses its own ToParameterValue with the given ICoreApp. Possible, filtered and
 * grouped values and the selected value all take this same path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Module.PurchaseConfiguration;

namespace Ralranor.App.Common.Database.KeyValueEntries.Product
{
    public class ProductParameterAppDatabaseEntry : IKeyValueDatabaseEntry
    {
        #region Properties
        public String DefaultId { get; set; }
        public IImage EmptyIcon { get; set; }
        public string EmptyText { get; set; }
        public IImage Icon { get; set; }
        public Boolean IsEmpty { get; set; }
        public ITextResource MainTitle { get; set; }
        public Int32 Position { get; set; }
        public IImage IndicatorImage { get; set; }
        public Boolean IsEnabled { get; set; }
        public List<ParameterValueAppDatabaseEntry> PossibleValues { get; set; }
        public List<ParameterValueAppDatabaseEntry> FilteredValues { get; set; }
        /// <summary>
        /// Each group pairs a label with its value list. Only the outer list may be null, because
        /// each inner list is passed to Select unchecked in both directions and Select throws on a
        /// null source.
        /// </summary>
        public List<(string, List<ParameterValueAppDatabaseEntry>)> GroupedValues { get; set; }
        public ParameterValueAppDatabaseEntry SelectedValue { get; set; }
        public ParamOnScreenTypeType Type { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Type, Position, MainTitle, Icon and DefaultId go to the constructor, and the rest are
        /// set by the initializer. A null list or a null selected value stays null. A null element
        /// inside a value list would throw, because ToParameterValue is called on it directly.
        /// </summary>
        public ProductParameterApp ToProductParameterApp(ICoreApp coreApp)
        {
            return new ProductParameterApp(Type, Position, MainTitle, Icon, DefaultId)
            {
                EmptyIcon = EmptyIcon,
                EmptyText = EmptyText,
                FilteredValues = FilteredValues?.Select(v => v.ToParameterValue(coreApp)).ToList(),
                GroupedValues = GroupedValues?.Select(entry => (entry.Item1, entry.Item2.Select(v => v.ToParameterValue(coreApp)).ToList())).ToList(),
                IndicatorImage = IndicatorImage,
                IsEmpty = IsEmpty,
                PossibleValues = PossibleValues?.Select(v => v.ToParameterValue(coreApp)).ToList(),
                SelectedValue = SelectedValue?.ToParameterValue(coreApp),
                IsEnabled = IsEnabled
            };
        }

        /// <summary>
        /// Creates a database entry from the memory object
        /// </summary>
        /// <param name="productParameterApp">The memory object</param>
        /// <returns>The database entry, or null if the memory object is null</returns>
        public static ProductParameterAppDatabaseEntry FromProductParameterApp(ProductParameterApp productParameterApp)
        {
            // A null parameter gives a null entry rather than an exception.
            if (productParameterApp == null)
                return null;

            // The lists are guarded with ?., but SelectedValue is passed to FromParameterValue
            // without a null check, so a null selection is left to that method.
            return new ProductParameterAppDatabaseEntry()
            {
                DefaultId = productParameterApp.DefaultId,
                EmptyIcon = productParameterApp.EmptyIcon,
                EmptyText = productParameterApp.EmptyText,
                FilteredValues = productParameterApp.FilteredValues?.Select(v => ParameterValueAppDatabaseEntry.FromParameterValue(v)).ToList(),
                GroupedValues = productParameterApp.GroupedValues?.Select(entry => (entry.Item1, entry.Item2.Select(v => ParameterValueAppDatabaseEntry.FromParameterValue(v)).ToList())).ToList(),
                Icon = productParameterApp.Icon,
                IndicatorImage = productParameterApp.IndicatorImage,
                IsEmpty = productParameterApp.IsEmpty,
                IsEnabled = productParameterApp.IsEnabled,
                MainTitle = productParameterApp.MainTitle,
                Position = productParameterApp.Position,
                PossibleValues = productParameterApp.PossibleValues?.Select(v => ParameterValueAppDatabaseEntry.FromParameterValue(v)).ToList(),
                SelectedValue = ParameterValueAppDatabaseEntry.FromParameterValue(productParameterApp.SelectedValue),
                Type = productParameterApp.Type
            };
        }
        #endregion
    }
}
