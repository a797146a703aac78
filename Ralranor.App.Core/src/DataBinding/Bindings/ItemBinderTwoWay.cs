using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;

namespace Ralranor.App.Core.DataBinding.Bindings
{
    /// <summary>
    /// Two-way item binding whose view event carries typed arguments of X; view changes are written
    /// back to the item.
    /// </summary>
    public class ItemBinderTwoWayGeneric<T, U, V, W, X> : ItemBinderOneWay<T, U, V, W>
        where T : class
    {
        private readonly Action<EventHandler<X>> _addEventHandler;
        private readonly Action<EventHandler<X>> _removeEventHandler;

        // Avoid cascaded updates when view updates model updates view....
        // If view triggers on property change, instead of eg focus change, 
        // prevent feedback loop by not updating model when view is being set 
        private volatile bool _suppressFeedbackLoop;

        public ItemBinderTwoWayGeneric(
            ICoreApp coreApp,
            Expression<Func<T, U>> modelPropertyExpression,
            V view,
            Expression<Func<V, W>> viewPropertyExpression,
            Action<EventHandler<X>> addEventHandler,
            Action<EventHandler<X>> removeEventHandler,
            Expression<Func<T, INotifyPropertyChanged>> modelNotifyingPropertyExpression = null) 
            : base(coreApp, modelPropertyExpression, view, viewPropertyExpression, modelNotifyingPropertyExpression)
        {
            _addEventHandler = addEventHandler;
            _removeEventHandler = removeEventHandler;
        }

        public override void Bind<Z>(Z item)
        {
            base.Bind(item);

            // The view handler is attached only when the base accepted the item, so a wrong type
            // gets no write-back.
            if (item is T)
            {
                _addEventHandler(UpdateTriggeredByView);
            }
        }

        public override void Unbind()
        {
            base.Unbind();

            // Runs even if Bind never attached the handler, so removal must tolerate a handler
            // that is not registered.
            _removeEventHandler(UpdateTriggeredByView);
        }

        private void UpdateTriggeredByView(object sender, X e)
        {
            // Drops re-entrant calls: writing the model raises a change that sets the view,
            // which may raise this event again. The check is outside the try, so a dropped call
            // does not reset the flag while the outer write is still running.
            if (_suppressFeedbackLoop)
            {
                return;
            }
            _suppressFeedbackLoop = true;

            try
            {
                if (_model != null)
                {
                    var viewValue = _viewPropertyPath.GetMemberValue(_view);
                    // The view value is converted to the model's declared type U before it is
                    // written.
                    _modelPropertyPath.SetValue(_model, _coreApp.GetService<ITypeConverter>().ConvertType<U>(viewValue));
                }
                else
                {
                    _coreApp.GetService<IAppLog>().Error($"*****!!!! ItemTwo-Binding {_modelPropertyPath} view action called with model not set!");
                }
            }
            finally
            {
                // Reset in finally so a failing conversion or setter does not block all later view
                // updates.
                _suppressFeedbackLoop = false;
            }
        }
    }


    /// <summary>
    /// Same as the generic variant, for view events that use a plain EventHandler.
    /// </summary>
    public class ItemBinderTwoWay<T, U, V, W> : ItemBinderOneWay<T, U, V, W>
        where T : class
    {
        private readonly Action<EventHandler> _addEventHandler;
        private readonly Action<EventHandler> _removeEventHandler;

        // Avoid cascaded updates when view updates model updates view....
        // If view triggers on property change, instead of eg focus change, 
        // prevent feedback loop by not updating model when view is being set 
        private volatile bool _suppressFeedbackLoop;

        public ItemBinderTwoWay(
            ICoreApp coreApp,
            Expression<Func<T, U>> modelPropertyExpression,
            V view, 
            Expression<Func<V, W>> viewPropertyExpression,
            Action<EventHandler> addEventHandler,
            Action<EventHandler> removeEventHandler,
            Expression<Func<T, INotifyPropertyChanged>> modelNotifyingPropertyExpression = null) 
            : base(coreApp, modelPropertyExpression, view, viewPropertyExpression, modelNotifyingPropertyExpression)
        {
            _addEventHandler = addEventHandler;
            _removeEventHandler = removeEventHandler;
        }

        public override void Bind<Z>(Z item)
        {
            base.Bind(item);

            if (item is T)
            {
                _addEventHandler(UpdateTriggeredByView);
            }
        }

        public override void Unbind()
        {
            base.Unbind();

            _removeEventHandler(UpdateTriggeredByView);
        }

        private void UpdateTriggeredByView(object sender, object e)
        {
            // Drops re-entrant calls caused by the model change echoing back to the view; outside
            // the try, so a dropped call leaves the flag to the outer call.
            if (_suppressFeedbackLoop)
            {
                return;
            }
            _suppressFeedbackLoop = true;

            try
            {
                if (_model != null)
                {
                    var viewValue = _viewPropertyPath.GetMemberValue(_view);
                    _modelPropertyPath.SetValue(_model, _coreApp.GetService<ITypeConverter>().ConvertType<U>(viewValue));
                }
                else
                {
                    _coreApp.GetService<IAppLog>().Error($"*****!!!! ItemTwo-Binding {_modelPropertyPath} view action called with model not set!");
                }
            }
            finally
            {
                 // Reset in finally so a throw does not leave write-back disabled.
                 _suppressFeedbackLoop = false;
            }
        }
    }
}
