/*
 * Holds one on-screen product parameter: its type, position, title, icons, the lists of possible
 * and filtered values, and the selected value. Selecting a value hands control to that value's
 * SetProductParameters, which writes back the icon and the empty flag, so the display state
 * follows the selection. Enabling the parameter re-applies a price-level icon when the selection
 * is a price level.
 */
using System;
using System.Collections.Generic;
using Ralranor.App.Module.PurchaseConfiguration;

namespace Ralranor.App.Module.Ticketing.ProductParameter
{
    public class ProductParameter : IProductParameter, IProductParameterWithValues<ParameterValue>, IProductParameterWithIcon, IProductParameterWithText
    {
        private bool _isEnabled;
        private ParameterValue _selectedValue;
        /// <summary>
        /// Starts in the empty state: Icon equals EmptyIcon and IsEmpty is true until a value is
        /// selected; GroupedValues is left null.
        /// </summary>
        public ProductParameter(ParamOnScreenTypeType type, int position, string title, string icon, string defaultId = null)
        {
            Type = type;
            Position = position;
            MainTitle = title;
            EmptyIcon = icon;
            Icon = EmptyIcon;
            IsEmpty = true;
            DefaultId = defaultId;
            PossibleValues = new List<ParameterValue>();
            FilteredValues = new List<ParameterValue>();
        }

        #region IndividualProductParameter

        public string DefaultId { get; set; }
        public string EmptyIcon { get; set; }
        public string EmptyText { get; set; }
        public string Icon { get; set; }
        public bool IsEmpty { get; set; }
        public string MainTitle { get; set; }
        public int Position { get; set; }

        /// <summary>
        /// Only enabling with a PriceLevelParameter selected (a ViaParameter counts, as it derives
        /// from it) changes Icon, to that value's PriceLevelIcon; disabling or any other selection
        /// leaves Icon untouched.
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                if(SelectedValue != null)
                {
                    if (value)
                    {
                        if (SelectedValue is PriceLevelParameter priceLevelParameter)
                        {
                            Icon = priceLevelParameter.PriceLevelIcon;
                        }
                    }
                }
            }
        }
        
        #endregion IndividualProductParameter

        #region ProductParameterWithValues

        /// <summary>
        /// List of all possible values for the productParameter
        /// </summary>
        public List<ParameterValue> PossibleValues { get; set; }

        /// <summary>
        /// FilteredValues are all values, which fit to the selections of the customer
        /// </summary>
        public List<ParameterValue> FilteredValues { get; set; }

        public List<(string, List<ParameterValue>)> GroupedValues { get; set; }

        public ParameterValue SelectedValue
        {
            get { return _selectedValue; }
            // The value is stored first, then asked to update this parameter's Icon and IsEmpty;
            // assigning null keeps the previous Icon and IsEmpty.
            set
            {
                _selectedValue = value;
                value?.SetProductParameters(this);
            }
        }

        #endregion ProductParameterWithValues

        public ParamOnScreenTypeType Type { get; set; }
    }
}
