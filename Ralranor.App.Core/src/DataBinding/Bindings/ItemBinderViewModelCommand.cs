/*
 * Runs a command owned by a fixed view model whenever a view event fires, passing the currently
 * bound item as the command argument. Bind accepts any item without a type check. It stores the
 * item and attaches the handler after Unbind has detached the previous one.
 */
using System;
using System.Linq.Expressions;
using Microsoft.Extensions.DependencyInjection;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;

namespace Ralranor.App.Core.DataBinding.Bindings
{
    public class ItemBinderViewModelCommand<T> : IItemBinder
        where T : class
    {
        private readonly T _viewModel;
        private readonly Func<T, ICommand> _viewModelProperty;
        private readonly Action<EventHandler> _addEventHandler;
        private readonly Action<EventHandler> _removeEventHandler;

        protected object _model;

        public ItemBinderViewModelCommand(T viewmodel, Expression<Func<T, ICommand>> viewmodelPropertyExpression,
            Action<EventHandler> addEventHandler,
            Action<EventHandler> removeEventHandler)
        {
            _viewModel = viewmodel;
            _viewModelProperty = viewmodelPropertyExpression.Compile();
            _addEventHandler = addEventHandler;
            _removeEventHandler = removeEventHandler;
        }

        public virtual void Bind<X>(X item) where X : class
        {
            Unbind();

            _model = item;
            _addEventHandler(ViewEventOccured);
        }

        private void ViewEventOccured(object sender, EventArgs e)
        {
            // The command is looked up on each event, so the view model can swap it without
            // rebinding; a null item given to Bind is passed as a null argument.
            _viewModelProperty(_viewModel).Execute(_model);
        }

        public virtual void Unbind()
        {
            _removeEventHandler(ViewEventOccured);
            _model = null;
        }
    }
}
