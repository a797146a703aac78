/*
 * Pushes one member of a fixed model onto a member of a view object. Bind subscribes to the
 * model's PropertyChanged and writes the current value at once. Later changes whose name matches
 * the first path element write it again. Each write reads the model path, goes through
 * ITypeConverter when the declared types differ, and runs on the UI thread.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;

namespace Ralranor.App.Core.DataBinding.Bindings
{
    public class ModelBinderOneWay<T, U, V, W> : IModelBinder
        where T : INotifyPropertyChanged
    {
        protected readonly ICoreApp _coreApp;
        protected readonly T _model;
        protected readonly V _view;
        protected readonly PropertyPath _modelPropertyPath;
        protected readonly PropertyPath _viewPropertyPath;

        public ModelBinderOneWay(ICoreApp coreApp, T model, Expression<Func<T, U>> modelPropertyExpression, V view,
            Expression<Func<V, W>> viewPropertyExpression)
        {
            _coreApp = coreApp;
            _model = model;
            _view = view;
            _modelPropertyPath = PropertyPath.GetPropertyPathFromExpression<T, U>(modelPropertyExpression);
            _viewPropertyPath = PropertyPath.GetPropertyPathFromExpression<V, W>(viewPropertyExpression);
        }

        public virtual void Bind()
        {
            Unbind();
            
            _model.PropertyChanged += ViewModel_PropertyChanged;

            SetModelValueOnView();
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the top-level member name is matched: with a path Order.Total, a notification
            // named Order refreshes the view, but one named Total does not.
            if (e.PropertyName == _modelPropertyPath.FirstOrDefault())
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
                // Use viewmodelproperty as target type, use actual value type if not available
                var modelPropertyType = _modelPropertyPath.GetMemberInfoType(_model) ?? valueModel.GetType();
                var viewPropertyType = _viewPropertyPath.GetMemberInfoType(_view) ?? _view.GetType();

                // Example: a DateTime model member bound to a string view member differs, so the
                // value goes through ConvertType from DateTime to String; equal types are assigned
                // directly.
                if (modelPropertyType != viewPropertyType)
                {
                    uiThreadInvoker.RunOnUIThreadBlocking(() =>
                    {
                        _viewPropertyPath.SetValue(
                            _view, _coreApp.GetService<ITypeConverter>().ConvertType(
                                valueModel.GetType(), viewPropertyType, valueModel));
                    });
                }
                else
                {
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
                    // A null value skips the type comparison and the converter.
                    _viewPropertyPath.SetValue(_view, null);
                });
            }
        }

        public virtual void Unbind()
        {
            _model.PropertyChanged -= ViewModel_PropertyChanged;
        }
    }
}
