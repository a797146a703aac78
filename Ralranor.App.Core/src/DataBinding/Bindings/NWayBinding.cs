using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;

namespace Ralranor.App.Core.DataBinding.Bindings
{
    /// <summary>
    /// General Binding Class able to handler one- and twoway bindings with all standard views
    /// </summary>
    public class NWayBinding : Binding
    {
        public NWayBinding(IAppLog appLog, ITypeConverter typeConverter, IUIThreadInvoker uiThreadInvoker)
            : base(appLog, typeConverter, uiThreadInvoker)
        {
        }
        #region Properties & Fields

        private PropertyChangedEventHandler _changedHandler;
        private string[] _modelPropertyPath;
        private string[] _bindingModelPropertyPath;
        private Delegate _universalViewEventDelegate;
        private bool _usesItemAsValue;
        private bool _usesItemModel;
        private string _viewPropertyEventName;
        private PropertyInfo _viewPropertyInfo;
        private EventInfo _viewPropertyUpdateEventInfo;
        private volatile object _lastValue;
        private INotifyPropertyChanged _modelUpdateObject;
        private volatile bool _suppressFeedbackLoop;


        /// <summary>
        /// A private sentinel that no model value can equal, so the first comparison after
        /// Initialize always writes to the view, even when the model value is null.
        /// </summary>
        private static readonly object InitialValue = new object();

        /// <summary>
        /// Defines if its oneway or twoway binding
        /// </summary>
        public bool IsTwoWay { get; internal set; }
        #endregion

        #region override methods

        /// <summary>
        /// Initialize the Binding
        /// </summary>
        internal override void Initialize()
        {
            string viewPropertyName;
            ParseViewAndEventName(Parameter1, out viewPropertyName, out _viewPropertyEventName);
            ParseModelPropertyPath(Parameter2, out _usesItemModel, out _usesItemAsValue, out _modelPropertyPath);
            ParseBindingModelPropertyPath(Parameter3, out _bindingModelPropertyPath);

            _lastValue = InitialValue;

            _changedHandler = dataContext_PropertyChanged;
            _universalViewEventDelegate = new UniversalEventDelegate(UpdateTriggeredByView);

            _viewPropertyInfo = View.GetType().GetProperty(viewPropertyName);
            if (_viewPropertyInfo == null)
            {
                // Setup errors are thrown here, while binding and update errors later are only
                // logged.
                throw new Exception("Binding Error View Type " + View.GetType().Name +
                                    " does not contain a " + viewPropertyName + " Property");
            }

            if (IsTwoWay)
            {
                _viewPropertyUpdateEventInfo = View.GetType().GetEvent(_viewPropertyEventName);
                if (_viewPropertyUpdateEventInfo == null) // if there is no Event, it could not be Twoway
                {
                    throw new Exception("No View Update Event registered... TwoWay Binding not possible");
                }

                // The handler must match the event's own delegate type, or AddEventHandler would
                // reject it. This converted instance is kept so OnUnBind removes the same delegate
                // it added.
                _universalViewEventDelegate = ConvertDelegate(new UniversalEventDelegate(UpdateTriggeredByView),
                    _viewPropertyUpdateEventInfo.EventHandlerType);
            }
        }

        /// <summary>
        /// The model the Binding sees for these ViewModel Property ( either ItemModel or ViewModel)
        /// </summary>
        private object Model
        {
            get
            {
                if (!_usesItemModel && !_usesItemAsValue)
                {
                    return ViewModel;
                }

                return ItemModel;
            }
        }

        /// <summary>
        /// On bind event
        /// </summary>
        protected override void OnBind()
        {
            // With no model, nothing is subscribed, and the view keeps its current value.
            if (Model == null)
            {
                AppLog.Error((GetLogText) (() => "OnBind at Binding " + Declaration + " failed -> Model/ItemModel == null"));
                return;
            }

            // This can be null, in which case model changes are not observed, but the view is
            // still filled once below.
            _modelUpdateObject = GetBindingModelFromPropertyPath(_bindingModelPropertyPath, Model);
            if( _modelUpdateObject!= null) _modelUpdateObject.PropertyChanged += _changedHandler;
            

            AddEventHandler();

            UpdateViewFromViewModel();
        }

       
        /// <summary>
        /// On unbind event
        /// </summary>
        protected override void OnUnBind()
        {
            if (_modelUpdateObject != null) _modelUpdateObject.PropertyChanged -= _changedHandler;

            // Only two-way bindings attached a view handler in AddEventHandler.
            if (IsTwoWay && _viewPropertyUpdateEventInfo != null)
            {
                _viewPropertyUpdateEventInfo.RemoveEventHandler(View, _universalViewEventDelegate);
            }
        }

        #endregion

        #region Factory/Parser Methods

        /// <summary>
        /// Parse the XAML Binding Declaration for Viewmodel/Itemmodell Path Name
        /// </summary>
        /// <param name="declaration">Declaration string in XAML</param>
        /// <param name="usesItemModel">return value for ItemModel</param>
        /// <param name="usesIteamAsValue">return value for ItemValue</param>
        /// <param name="path">return value for Path</param>
        protected static void ParseModelPropertyPath(string declaration, out bool usesItemModel, out bool usesIteamAsValue, out string[] path)
        {
            usesIteamAsValue = false;
            usesItemModel = false;

            // The prefix is compared ordinally and stripped, so the rest of the declaration is the
            // path inside the item model.
            if (declaration.StartsWith(ItemViewModelDeclaration, StringComparison.Ordinal))
            {
                usesItemModel = true;
                declaration = declaration.Substring(ItemViewModelDeclaration.Length);
            }
            else if (declaration == ItemOnlyViewModelDeclaration)
            {
                usesIteamAsValue = true;
            }

            // Empty segments are dropped: "A..B" gives ["A", "B"], and an empty declaration gives
            // an empty array.
            path = declaration.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Parse the XAML Binding Declaration for BindingModel Path Name
        /// </summary>
        /// <param name="declaration">Declaration string in XAML</param>
        /// <param name="path">return value for Path</param>
        protected static void ParseBindingModelPropertyPath(string declaration, out string[] path)
        {
            path = declaration.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Parse the XAML Binding Declaration for Eventname
        /// </summary>
        /// <param name="declaration">Declaration string in XAML</param>
        /// <param name="viewName">return the name of the view</param>
        /// <param name="eventName">return the name of the event</param>
        protected static void ParseViewAndEventName(string declaration, out string viewName, out string eventName)
        {
            // The view declaration has the form Name(Event), and the closing parenthesis is
            // assumed to be its last character. For "Text(TextChanged)" (17 chars), index is 4, so
            // viewName is "Text" and eventName is Substring(5, 17 - 6) = "TextChanged". A "(" at
            // position 0 is not treated as a separator.
            var index = declaration.IndexOf("(", StringComparison.Ordinal);
            viewName = index > 0 ? declaration.Substring(0, index) : declaration;
            eventName = index > 0
                ? declaration.Substring(index + 1, declaration.Length - (viewName.Length + 2))
                : string.Empty;
        }

        #endregion

        #region Methods 

        /// <summary>
        /// Add an Event Handler, if the binding is a twoway binding
        /// </summary>
        private void AddEventHandler()
        {
            if (IsTwoWay)
            {
                _viewPropertyUpdateEventInfo.AddEventHandler(View, _universalViewEventDelegate);
            }
        }

        #endregion

        #region EventHandler
        /// <summary>
        /// Bound object has changed 
        /// </summary>
        /// <param name="sender">object which has changed</param>
        /// <param name="e">details of the change</param>
        private void dataContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The name is matched against every segment of the path, not only the last. A null or
            // empty PropertyName (all properties changed) never matches, because Split drops empty
            // entries.
            if (_modelPropertyPath.Contains(e.PropertyName))
                UpdateViewFromViewModel(e is PropertyExplicitlyChangedEventArgs);
        }

        /// <summary>
        /// Update triggered by View
        /// </summary>
        /// <param name="sender">object invoking the update</param>
        /// <param name="e">details of invoke</param>
        private void UpdateTriggeredByView(object sender, object e)
        {
            object propValue = null;
            // Writing the model raises PropertyChanged, and writing the view can raise its
            // update event. The flag makes that re-entrant call return at once; the check is
            // outside the try, so only the call that set the flag clears it in finally.
            if (_suppressFeedbackLoop) return;
            _suppressFeedbackLoop = true;

            try
            {
                propValue = _viewPropertyInfo.GetValue(View);
                // This records the view's value so the next model notification carrying the same
                // reference is skipped.
                _lastValue = propValue;

                PropertyInfo pi;
                // Only the PropertyInfo of the final segment is used. If the path cannot be
                // resolved, the resulting exception is caught and logged below.
                GetValueFromPropertyPath(_modelPropertyPath, Model, out pi);
                SetAndConvertValueOnModel(pi, Model, _modelPropertyPath, pi.PropertyType, propValue);
            }
            catch (Exception ex)
            {
                AppLog.Ex(string.Format("Binding UpdateTriggeredByView Error ( {0} with {1} to {2} : ", string.Join(".",_modelPropertyPath),propValue,_viewPropertyInfo.Name), ex);
            }
            finally
            {
                _suppressFeedbackLoop = false;
            }
        }

        /// <summary>
        /// Update triggered by ViewModel
        /// </summary>
        /// <param name="force">Update the bound view event if the value has not changed</param>
        private void UpdateViewFromViewModel(bool force = false)
        {
            // This has the same guard as UpdateTriggeredByView, so a view write does not echo
            // back into the model.
            if (_suppressFeedbackLoop) return;
            _suppressFeedbackLoop = true;

            try
            {
                // In item-as-value mode the whole item is the value. The path and the _lastValue
                // check are skipped, so the view is always written.
                if (_usesItemAsValue)
                {
                    SetAndConvertValueOnView(_viewPropertyInfo, View, Model.GetType(), Model);
                    return;
                }

                PropertyInfo modelPropInfo;
                var value = GetValueFromPropertyPath(_modelPropertyPath, Model, out modelPropInfo);

                // This compares object references, not values. ForceBinding, or a
                // PropertyExplicitlyChangedEventArgs from the model, skips the check.
                if (force || value != _lastValue || ForceBinding)
                {
                    _lastValue = value;
                    var valueToWrite = value;

                    SetAndConvertValueOnView(_viewPropertyInfo, View, modelPropInfo?.PropertyType, valueToWrite);
                }
            }
            catch (Exception e)
            {
                AppLog.Ex("Binding UpdatViewFrom ViewModel Error: \n" +
                          (_modelPropertyPath != null ? string.Join(".", _modelPropertyPath) : null) + " to + " +
                          _viewPropertyInfo.Name + "\n", e);
            }
            finally
            {
                _suppressFeedbackLoop = false;
            }
        }
        #endregion
    }
}
