/*
 * Connects a view event to an ICommand taken from a bound item of type T. Bind stores the item and
 * attaches ViewEventOccured through the supplied add-handler delegate. Each event then reads the
 * command from that item and executes it with the item as argument. Unbind detaches the handler
 * and forgets the item, so one instance can serve successive items.
 */
using System;
using System.Linq.Expressions;
using Microsoft.Extensions.DependencyInjection;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;

namespace Ralranor.App.Core.DataBinding.Bindings
{
    public class ItemBinderCommand<T> : IItemBinder
        where T : class
    {
        private readonly ICoreApp _coreApp;
        private readonly Func<T, ICommand> _modelProperty;
        private readonly PropertyPath _modelPropertyPath;
        private readonly Action<EventHandler> _addEventHandler;
        private readonly Action<EventHandler> _removeEventHandler;

        protected T _model;

        public ItemBinderCommand(ICoreApp coreApp, Expression<Func<T, ICommand>> modelPropertyExpression,
            Action<EventHandler> addEventHandler,
            Action<EventHandler> removeEventHandler)
        {
            _coreApp = coreApp;
            _modelProperty = modelPropertyExpression.Compile();
            _modelPropertyPath = PropertyPath.GetPropertyPathFromExpression<T, ICommand>(modelPropertyExpression);
            _addEventHandler = addEventHandler;
            _removeEventHandler = removeEventHandler;
        }

        public virtual void Bind<U>(U item) where U : class
        {
            // Clearing the previous item and handler first keeps repeated Bind calls from stacking
            // subscriptions.
            Unbind();

            if (item is T model)
            {
                _model = model;
                _addEventHandler(ViewEventOccured);
            }
            else
            {
                // Reached for a null item or any other type; after the Unbind above, the binder
                // has no handler and a null model, and only the error is logged.
                _coreApp.Current.ServiceProvider.GetService<IAppLog>().Error(
                    $"*****!!!! ItemCommand-Binding {_modelPropertyPath} called with wrong item type {item?.GetType()}! Expected {typeof(T)}");
            }
        }

        private void ViewEventOccured(object sender, EventArgs e)
        {
            // The command is read from the model at event time, so a replaced command property is
            // used without rebinding.
            _modelProperty(_model).Execute(_model);
        }

        public virtual void Unbind()
        {
            _removeEventHandler(ViewEventOccured);
            _model = null;
        }
    }
}
