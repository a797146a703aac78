/*
 * Copies one member of a bound item onto a member of a fixed view object and keeps it current.
 * Bind stores the item and subscribes to a change source: an object reached through the optional
 * notifying path, or the item itself. It then pushes the current value, and each matching change
 * pushes it again. SetModelValueOnView reads the model path, converts through ITypeConverter when
 * the declared types differ, and writes through the view path on the UI thread. Unbind detaches
 * and clears the item, and Bind calls it first.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;

namespace Ralranor.App.Core.DataBinding.Bindings
{
    public class ItemBinderOneWay<T, U, V, W> : IItemBinder
        where T : class
    {
        protected readonly ICoreApp _coreApp;
        protected readonly V _view;
        protected readonly PropertyPath _modelPropertyPath;
        /// <summary>
        /// Optional path to a nested object that raises the change notifications; when no
        /// expression was given it stays null and the item itself is observed.
        /// </summary>
        protected readonly PropertyPath _modelNotifyingPropertyPath;
        protected readonly PropertyPath _viewPropertyPath;
        protected T _model;
        protected INotifyPropertyChanged _modelNotifying;

        public ItemBinderOneWay(ICoreApp coreApp, Expression<Func<T, U>> modelPropertyExpression, V view,
            Expression<Func<V, W>> viewPropertyExpression, Expression<Func<T, INotifyPropertyChanged>> modelNotifyingPropertyExpression = null)
        {
            _coreApp = coreApp;
            _view = view;
            _modelPropertyPath = PropertyPath.GetPropertyPathFromExpression<T, U>(modelPropertyExpression);
            _viewPropertyPath = PropertyPath.GetPropertyPathFromExpression<V, W>(viewPropertyExpression);
            if (modelNotifyingPropertyExpression != null)
            {
                _modelNotifyingPropertyPath = PropertyPath.GetPropertyPathFromExpression<T, INotifyPropertyChanged>(modelNotifyingPropertyExpression);
            }
        }

        public virtual void Bind<X>(X item) where X : class
        {
            Unbind();

            if (item is T model)
            {
                _model = model;
                if (_modelNotifyingPropertyPath != null
                    && _modelNotifyingPropertyPath.GetMemberValue(model) is INotifyPropertyChanged modelNotifying)
                {
                    _modelNotifying = modelNotifying;
                }
                else
                {
                    // Also the fallback when the notifying path yields null or a non-notifying
                    // value; if the item does not notify either, the view is set once and never
                    // refreshed.
                    _modelNotifying = _model as INotifyPropertyChanged;
                }
                if (_modelNotifying != null)
                {
                    _modelNotifying.PropertyChanged += ViewModel_PropertyChanged;
                }
                SetModelValueOnView();
            }
            else
            {
                // The binder is left unbound; this binder logs a warning, where the command and
                // data source binders log an error.
                _coreApp.GetService<IAppLog>().Warning(
                    $"*****!!!! ItemOneWay-Binding {_modelPropertyPath} called with wrong item type {item?.GetType()}! Expected {typeof(T)}");
            }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any element of the path matches, not only the first. For Address.Street, a change
            // named either Address or Street refreshes the view, and the sender is not checked.
            if (_modelPropertyPath.Contains(e.PropertyName))
            {
                SetModelValueOnView();
            }
        }

        private void SetModelValueOnView()
        {
            var valueModel = _modelPropertyPath.GetMemberValue(_model);
            var uiThreadInvoker = _coreApp.GetService<IUIThreadInvoker>();
            if (valueModel != null)
            {
                // Use model as target type, but if not available use actual value type
                var modelPropertyType = _modelPropertyPath.GetMemberInfoType(_model) ?? valueModel.GetType();
                var viewPropertyType = _viewPropertyPath.GetMemberInfoType(_view) ?? _view.GetType();

                // Declared member types are compared. If the view path gives no member type, the
                // view's own type is used, which will usually differ and route through the
                // converter. Example: an int model member bound to a string view member is
                // converted from the runtime type Int32 to String.
                if (modelPropertyType != viewPropertyType)
                {
                    // Use type converter
                    uiThreadInvoker.RunOnUIThreadBlocking(() =>
                    {
                        _viewPropertyPath.SetValue(
                            _view, _coreApp.GetService<ITypeConverter>().ConvertType(
                                valueModel.GetType(), viewPropertyType, valueModel));
                    });
                }
                else
                {
                    // Apply value without conversion
                    uiThreadInvoker.RunOnUIThreadBlocking(() =>
                    {
                        _viewPropertyPath.SetValue(_view, valueModel);
                    });
                }
            }
            else
            {
                uiThreadInvoker.RunOnUIThreadBlocking(() =>
                {
                    // A null model value is written as null without conversion.
                    _viewPropertyPath.SetValue(_view, null);
                });
            }
        }

        public virtual void Unbind()
        {
            if (_modelNotifying != null)
            {
                // ReSharper disable once DelegateSubtraction
                _modelNotifying.PropertyChanged -= ViewModel_PropertyChanged;
            }
            _modelNotifying = null;
            _model = null;
        }
    }
}
