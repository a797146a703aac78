/*
 * Ties a view event to a parameterless command taken from a fixed model. Bind detaches and then
 * reattaches ViewEventOccured, so repeated calls keep one subscription. Each event reads the
 * command from the model and executes it.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.DataBinding.Bindings
{
    public class ModelBinderCommand<T> : IModelBinder
        where T : INotifyPropertyChanged
    {
        private readonly T _model;
        private readonly Func<T, ICommand> _modelProperty;
        private readonly Action<EventHandler> _addEventHandler;
        private readonly Action<EventHandler> _removeEventHandler;

        public ModelBinderCommand(T model, Expression<Func<T, ICommand>> modelPropertyExpression,
            Action<EventHandler> addEventHandler,
            Action<EventHandler> removeEventHandler)
        {
            _model = model;
            _modelProperty = modelPropertyExpression.Compile();
            _addEventHandler = addEventHandler;
            _removeEventHandler = removeEventHandler;
        }

        public virtual void Bind()
        {
            Unbind();
            _addEventHandler(ViewEventOccured);
        }

        private void ViewEventOccured(object sender, EventArgs e)
        {
            // Read at event time, so a replacement command on the model is used; unlike the item
            // binders, no argument is passed.
            _modelProperty(_model).Execute();
        }

        public virtual void Unbind()
        {
            _removeEventHandler(ViewEventOccured);
        }
    }
}
