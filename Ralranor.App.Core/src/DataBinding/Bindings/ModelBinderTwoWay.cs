using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.DataBinding.Bindings
{
    /// <summary>
    /// Two-way model binding for view events with typed arguments of X.
    /// </summary>
    public class ModelBinderTwoWayGeneric<T, U, V, W, X> : ModelBinderOneWay<T, U, V, W>
        where T : INotifyPropertyChanged
    {
        private readonly Action<EventHandler<X>> _addEventHandler;
        private readonly Action<EventHandler<X>> _removeEventHandler;

        // Avoid cascaded updates when view updates model updates view....
        // If view triggers on property change, instead of eg focus change, 
        // prevent feedback loop by not updating model when view is being set 
        private volatile bool _suppressFeedbackLoop;

        public ModelBinderTwoWayGeneric(ICoreApp coreApp, T model,
            Expression<Func<T, U>> modelPropertyExpression, 
            V view, Expression<Func<V, W>> viewPropertyExpression, 
            Action<EventHandler<X>> addEventHandler, Action<EventHandler<X>> removeEventHandler) 
            : base(coreApp, model, modelPropertyExpression, view, viewPropertyExpression)
        {
            _addEventHandler = addEventHandler;
            _removeEventHandler = removeEventHandler;
        }

        public override void Bind()
        {
            base.Bind();
            // Attached after the base pushed the initial value, so that first set does not write
            // back to the model.
            _addEventHandler(UpdateTriggeredByView);
        }

        public override void Unbind()
        {
            base.Unbind();
            // Removed after the model unsubscribe; both removals run even when not bound.
            _removeEventHandler(UpdateTriggeredByView);
        }

        private void UpdateTriggeredByView(object sender, X e)
        {
            // Skips re-entry when setting the model echoes back through the view's change
            // event; outside the try, so a skipped call leaves the flag to the outer call.
            if (_suppressFeedbackLoop)
            {
                return;
            }
            _suppressFeedbackLoop = true;

            try
            {
                var viewValue = _viewPropertyPath.GetMemberValue(_view);
                // The view value is converted to the model's declared type U before writing.
                _modelPropertyPath.SetValue(_model, _coreApp.GetService<ITypeConverter>().ConvertType<U>(viewValue));
            }
            finally
            {
                 _suppressFeedbackLoop = false;
            }
        }
    }

    /// <summary>
    /// Same two-way binding for view events that use a plain EventHandler.
    /// </summary>
    public class ModelBinderTwoWay<T, U, V, W> : ModelBinderOneWay<T, U, V, W>
        where T : INotifyPropertyChanged
    {
        private readonly Action<EventHandler> _addEventHandler;
        private readonly Action<EventHandler> _removeEventHandler;

        // Avoid cascaded updates when view updates model updates view....
        // If view triggers on property change, instead of eg focus change, 
        // prevent feedback loop by not updating model when view is being set 
        private volatile bool _suppressFeedbackLoop;

        public ModelBinderTwoWay(ICoreApp coreApp, T model,
            Expression<Func<T, U>> modelPropertyExpression, 
            V view, Expression<Func<V, W>> viewPropertyExpression, 
            Action<EventHandler> addEventHandler, Action<EventHandler> removeEventHandler) 
            : base(coreApp, model, modelPropertyExpression, view, viewPropertyExpression )
        {
            _addEventHandler = addEventHandler;
            _removeEventHandler = removeEventHandler;
        }

        public override void Bind()
        {
            base.Bind();
            // Attached after the initial push so that the push does not trigger a write-back.
            _addEventHandler(UpdateTriggeredByView);
        }

        public override void Unbind()
        {
            base.Unbind();
            _removeEventHandler(UpdateTriggeredByView);
        }

        private void UpdateTriggeredByView(object sender, object e)
        {
            // Skips re-entry caused by the model change feeding back into the view event; outside
            // the try, so a skipped call leaves the flag to the outer call.
            if (_suppressFeedbackLoop)
            {
                return;
            }
            _suppressFeedbackLoop = true;

            try
            {
                var viewValue = _viewPropertyPath.GetMemberValue(_view);
                _modelPropertyPath.SetValue(_model, _coreApp.GetService<ITypeConverter>().ConvertType<U>(viewValue));
            }
            finally
            {
                 // Cleared in finally so a failing write does not disable later updates.
                 _suppressFeedbackLoop = false;
            }
        }
    }
}
