/*
 * Initialize looks up the view event by reflection, parses the command path, and wraps OnViewEvent
 * in a delegate of the event's own handler type. OnBind and OnUnBind add and remove that same
 * delegate instance. On each event, the command is read afresh from the model along the path. A
 * command replaced on the model therefore takes effect without rebinding.
 */
using System;
using System.Reflection;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;

namespace Ralranor.App.Core.DataBinding.Bindings
{
    /// <summary>
    /// "Command:Event:CommandPath": the view event executes the model's command, with the item
    /// model as parameter when there is one.
    /// </summary>
    public class CommandBinding : Binding
    {
        private string[] _commandPath;
        private bool _usesItemModel;
        private EventInfo _viewEventInfo;
        /// <summary>
        /// Kept from Initialize so that RemoveEventHandler gets the very instance AddEventHandler
        /// added. A newly made delegate would not detach the handler.
        /// </summary>
        private Delegate _eventDelegate;

        public CommandBinding(IAppLog appLog, ITypeConverter typeConverter, IUIThreadInvoker uiThreadInvoker)
            : base(appLog, typeConverter, uiThreadInvoker)
        {
        }

        internal override void Initialize()
        {
            // An unknown event name throws here, which the factory passes on and BindingManager
            // logs.
            _viewEventInfo = View.GetType().GetEvent(Parameter1);
            if (_viewEventInfo == null)
            {
                throw new Exception("Binding Error View Type " + View.GetType().Name + " does not contain a " + Parameter1 + " Event");
            }

            var path = Parameter2;
            // A path starting with ItemViewModelDeclaration resolves against ItemModel, and the
            // prefix is removed first. The comparison is ordinal, so it is case-sensitive.
            _usesItemModel = path.StartsWith(ItemViewModelDeclaration, StringComparison.Ordinal);
            if (_usesItemModel)
            {
                path = path.Substring(ItemViewModelDeclaration.Length);
            }

            // "Commands.Save" becomes ["Commands","Save"]. Empty segments are dropped, so "a..b"
            // gives ["a","b"].
            _commandPath = path.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            _eventDelegate = ConvertDelegate(new UniversalEventDelegate(OnViewEvent), _viewEventInfo.EventHandlerType);
        }

        protected override void OnBind()
        {
            _viewEventInfo.AddEventHandler(View, _eventDelegate);
        }

        protected override void OnUnBind()
        {
            _viewEventInfo.RemoveEventHandler(View, _eventDelegate);
        }

        /// <summary>
        /// The method is async void, so no caller can await it. Everything is caught and logged so
        /// that a failing command does not throw into the view's event dispatch.
        /// </summary>
        private async void OnViewEvent(object sender, object e)
        {
            try
            {
                var model = _usesItemModel ? ItemModel : ViewModel;
                // A null or non-ICommand value, or CanExecute being false, skips the event
                // silently.
                if (GetValueFromPropertyPath(_commandPath, model, out _) is ICommand command && command.CanExecute)
                {
                    // The item model is passed whenever it exists, even when the command came from
                    // the view model.
                    if (ItemModel != null)
                    {
                        await command.Execute(ItemModel);
                    }
                    else
                    {
                        await command.Execute();
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Ex("Binding Command Error: " + Declaration, ex);
            }
        }
    }
}
