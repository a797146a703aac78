/*
 * Represents one parameter slot of a product, such as a fare level or a start station, with its
 * type, 1-based position, the values it can take and the value currently chosen. Choosing a value
 * lets that value update the slot through SetProductParameters, and any later change inside the
 * value is raised again as a change of SelectedValue. Switching IsEnabled restyles the title,
 * indicator, icon and text colours, but only while a value is selected.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Module.Ticketing.ProductParameter;
using Ralranor.App.Module.PurchaseConfiguration;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.ProductPresentation.ProductParameter
{
    public class ProductParameterApp : MonitoredObject, IProductParameterApp
    {
        /// <summary>
        /// Not serialized, so a copy made by JSON takes the default header colour from this
        /// initializer.
        /// </summary>
        [JsonIgnore]
        public IColor MainTitleColor { get; set; } = ParameterConfig.DefaultHeaderColor;
        public ProductParameterApp(
            ParamOnScreenTypeType type,
            int position,
            ITextResource title,
            IImage icon,
            string defaultId = null)
        {
            // A new slot shows EmptyIcon and counts as empty until a selected value changes that
            // through SetProductParameters.
            Type = type;
            Position = position;
            MainTitle = title;
            EmptyIcon = icon;
            Icon = EmptyIcon;
            IsEmpty = true;
            DefaultId = defaultId;
            // Both lists start empty, not null, so callers can add to them right away.
            PossibleValues = new List<ParameterValueApp>();
            FilteredValues = new List<ParameterValueApp>();
        }

        public string DefaultId { get; set; }
        public IImage EmptyIcon { get; set; }
        public string EmptyText { get; set; }

        /// <summary>
        /// Null while nothing is selected.
        /// </summary>
        public string TestAutomationId => SelectedValue?.TestAutomationId;
        
        public IImage Icon
        {
            get => Get<IImage>();
            set => Set(value);
        }

        [JsonIgnore]
        public IColor IconColor
        {
            get => Get<IColor>();
            set => Set(value);
        }

        public bool IsEmpty { get; set; }

        public ITextResource MainTitle
        {
            get => Get<ITextResource>();
            set => Set(value);
        }

        public int Position { get; set; }

        public IImage IndicatorImage
        {
            get => Get<IImage>();
            set => Set(value);
        }
        
        public IColor IndicatorImageColor
        {
            get => Get<IColor>();
            set => Set(value);
        }

        public bool IsEnabled
        {
            get => Get<bool>();
            // The styling below depends on the current selection, so setting IsEnabled before
            // SelectedValue leaves the slot unstyled.
            set
            {
                Set(value);

                var selectedValue = SelectedValue;
                if (selectedValue != null)
                {
                    // Title colour and indicator are reset to the defaults in both the enabled and
                    // the disabled state.
                    MainTitleColor = ParameterConfig.DefaultHeaderColor;
                    IndicatorImage = ParameterConfig.IndicatorImage;
                    IndicatorImageColor = ParameterConfig.IndicatorImageColor;

                    if (!value)
                    {
                        // A disabled slot greys its text; a selected PriceLevelParameter keeps the
                        // default icon colour, and any other value gets the inactive colour.
                        selectedValue.GetCurrentSelectedItemStringColor = () => ParameterConfig.InactiveTextColor;
                        
                        if (SelectedValue is PriceLevelParameter)
                        {
                            IconColor = ParameterConfig.DefaultTextColor;
                        }
                        else
                        {
                            IconColor = ParameterConfig.InactiveTextColor;
                        }
                    }
                    else
                    {
                        IconColor = ParameterConfig.DefaultTextColor;
                        
                        // When enabled, a price-level selection replaces the slot icon with its
                        // own PriceLevelIcon.
                        if (SelectedValue is PriceLevelParameter priceLevelSelected)
                        {
                            Icon = priceLevelSelected.PriceLevelIcon;
                        }

                        if (SelectedValue is StartParameter startParameter)
                        {
                            // The lambda reads Station and TariffZone whenever the colour is asked
                            // for, so the attention colour appears while both are null and goes
                            // away once either is set.
                            selectedValue.GetCurrentSelectedItemStringColor = () => startParameter.Station == null && startParameter.TariffZone == null ? 
                                ParameterConfig.AttentionTextColor : 
                                ParameterConfig.DefaultTextColor;
                        }
                        else if (SelectedValue is DestParameter destParameter)
                        {
                            selectedValue.GetCurrentSelectedItemStringColor = () => destParameter.Station == null && destParameter.TariffZone == null ? 
                                ParameterConfig.AttentionTextColor : 
                                ParameterConfig.DefaultTextColor;
                        } else  
                        {
                            selectedValue.GetCurrentSelectedItemStringColor = () => ParameterConfig.DefaultTextColor;
                        }
                    }
                }
            }
        }

        public ParamOnScreenTypeType Type { get; set; }

        public List<ParameterValueApp> PossibleValues { get; set; }
        public List<ParameterValueApp> FilteredValues { get; set; }
        public List<(string GroupName, List<ParameterValueApp> Items)> GroupedValues { get; set; }

        public ParameterValueApp SelectedValue
        {
            get => Get<ParameterValueApp>();
            set
            {
                // Remove Subscription from old selected value
                var propertyChanged = Get<ParameterValueApp>();
                if (propertyChanged != null)
                    propertyChanged.PropertyChanged -= InpcOnPropertyChanged;

                var changed = Set(value);
                // SetProductParameters runs on every assignment, even when the same value is set
                // again.
                value?.SetProductParameters(this);

                // Add event handler for new selected value
                if (value != null)
                    value.PropertyChanged += InpcOnPropertyChanged;
            }
        }

        /// <summary>
        /// Raises a change of SelectedValue when any property of the selected value changes, so
        /// anything bound to the slot refreshes as well.
        /// </summary>
        void InpcOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(SelectedValue));
        }
    }
}
