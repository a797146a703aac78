/*
 * Base class for a selectable product parameter value shown in the UI. Its text, header and image
 * colors are not stored as values; each comes from a delegate that is evaluated every time the
 * color is read. Setting a delegate stores it and then calls OnPropertyChangedExplicit for the
 * matching computed color property. Hiding the value-assigning indicator decides whether the
 * additional action image is shown. Equality and hashing use only UserSelection and
 * SelectedItemAsString, so any two parameter values with the same text and selection flag compare
 * equal.
 */
using System;
using Newtonsoft.Json;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing.ProductParameter;
using Ralranor.App.Module.TicketingApp.JsonConverter;

namespace Ralranor.App.Common.ProductPresentation.ProductParameter
{
    public class ParameterValueApp : MonitoredObject, IParameterValueApp
    {

        /// <summary>
        /// Starts with the inactive selection image and no image-color delegate, so
        /// CurrentImageColor falls back to the header color. The value-assigning indicator stays
        /// visible until a subclass assigns a value.
        /// </summary>
        public ParameterValueApp()
        {
            IsSelectedImage = ParameterConfig.InactiveImage;
            GetCurrentCurrentImageColor = null;
            ValueAssigningInProgressVisibility = VisibilityState.Visible;
        }

        public virtual string SelectedItemAsString { get => Get<string>(); set => Set(value); }

        public string TestAutomationId { get; set; }

        /// <summary>
        /// Defaults to the plain id. PriceLevelParameter overrides it to add its own Id, so that
        /// each list entry gets a distinct id.
        /// </summary>
        public virtual string TestAutomationIdListSelection => TestAutomationId;

        /// <summary>
        /// If null no color will be used
        /// </summary>
        [JsonIgnore]
        public IColor SelectedItemStringColor
        {
            // Evaluated on every read, so the color follows whatever the delegate returns at that
            // moment.
            get { return GetCurrentSelectedItemStringColor?.Invoke(); }
        }

        [JsonIgnore]
        public Func<IColor> GetCurrentSelectedItemStringColor
        {
            get => Get<Func<IColor>>();
            // The computed color property has no stored value of its own, so its name is passed to
            // OnPropertyChangedExplicit after the delegate is stored.
            set
            {
                Set(value);
                OnPropertyChangedExplicit(nameof(SelectedItemStringColor));
            }
        }

        /// <summary>
        /// If null no color will be used
        /// </summary>
        [JsonIgnore]
        public IColor CurrentHeaderTextColor
        {
            get { return GetCurrentHeaderTextColor?.Invoke(); }
        }

        [JsonIgnore]
        public Func<IColor> GetCurrentHeaderTextColor
        {
            get => Get<Func<IColor>>();
            set
            {
                Set(value);
                OnPropertyChangedExplicit(nameof(CurrentHeaderTextColor));
            }
        }

        /// <summary>
        /// If null the current header color will be used.
        /// </summary>
        [JsonIgnore]
        public IColor CurrentImageColor
        {
            // Falls back to CurrentHeaderTextColor when no image delegate is set or it returns
            // null. If both are missing, the result is null.
            get { return GetCurrentCurrentImageColor?.Invoke() ?? CurrentHeaderTextColor; }
        }

        /// <summary>
        /// If null the current header color will be used.
        /// </summary>
        [JsonIgnore]
        public Func<IColor> GetCurrentCurrentImageColor
        {
            get => Get<Func<IColor>>();
            set
            {
                Set(value);
                OnPropertyChangedExplicit(nameof(CurrentImageColor));
            }
        }

        public bool UserSelection { get; set; }

        public VisibilityState ValueAssigningInProgressVisibility
        {
            get => Get<VisibilityState>();
            set
            {
                Set(value);
                // Shows the action image only when the indicator becomes InVisible and an image is
                // already set. For example, Visible gives InVisible, and InVisible with an image
                // gives Visible. The value is computed only here, so set AdditionalActionImage
                // before hiding the indicator.
                AdditionalActionImageVisibility = value == VisibilityState.InVisible && AdditionalActionImage != null ? VisibilityState.Visible : VisibilityState.InVisible;
            }
        }

        [JsonConverter(typeof(ImageEnumConverter))]
        public IImage AdditionalActionImage { get => Get<IImage>(); set => Set(value); }
        public VisibilityState AdditionalActionImageVisibility { get => Get<VisibilityState>(); set => Set(value); }

        [JsonConverter(typeof(ImageEnumConverter))]
        public IImage IsSelectedImage { get => Get<IImage>(); set => Set(value); }

        public override bool Equals(object obj)
        {
            // Accepts any IParameterValue, not just this type, and compares only the selection
            // flag and the selected text.
            return obj is IParameterValue other && Equals(other);
        }

        /// <summary>
        /// Does nothing by default. Subclasses override it to write their state, such as an icon or
        /// the IsEmpty flag, into the product parameter.
        /// </summary>
        public virtual void SetProductParameters(ProductParameterApp productParameter) { }

        protected bool Equals(IParameterValue other)
        {
            return UserSelection == other.UserSelection
                   && SelectedItemAsString == other.SelectedItemAsString;
        }

        public override int GetHashCode()
        {
            // Mixes the base hash with the same two values that Equals compares, multiplying by
            // 397 between steps.
            int hashCode = base.GetHashCode();
            hashCode = (hashCode * 397) ^ UserSelection.GetHashCode();
            hashCode = (hashCode * 397) ^ (SelectedItemAsString != null ? SelectedItemAsString.GetHashCode() : 0);
            return hashCode;
        }
    }
}
