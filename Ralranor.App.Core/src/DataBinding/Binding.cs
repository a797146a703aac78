using System;
using System.ComponentModel;
using System.Reflection;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;

namespace Ralranor.App.Core.DataBinding
{
    /// <summary>
    /// Handler signature every view event is adapted to.
    /// </summary>
    public delegate void UniversalEventDelegate(object sender, object e);

    /// <summary>
    /// One declared binding ("Type:ViewPart:ModelPath[:BindingModelPath]") between a view and a
    /// view model or item model. Created and initialized by the IBindingFactory, bound and unbound
    /// by the IBindingManager.
    /// </summary>
    public abstract class Binding
    {
        /// <summary>Model path prefix that addresses the item model instead of the view model.</summary>
        public const string ItemViewModelDeclaration = "Item.";

        /// <summary>Model path that takes the item model itself as the value.</summary>
        public const string ItemOnlyViewModelDeclaration = "Item";

        protected Binding(IAppLog appLog, ITypeConverter typeConverter, IUIThreadInvoker uiThreadInvoker)
        {
            AppLog = appLog;
            TypeConverter = typeConverter;
            UIThreadInvoker = uiThreadInvoker;
        }

        protected IAppLog AppLog { get; }
        protected ITypeConverter TypeConverter { get; }
        protected IUIThreadInvoker UIThreadInvoker { get; }

        public string Declaration { get; internal set; }
        public BindingType BindingType { get; internal set; }
        public string Parameter1 { get; internal set; }
        public string Parameter2 { get; internal set; }
        public string Parameter3 { get; internal set; }
        public object View { get; internal set; }
        public INotifyPropertyChanged ViewModel { get; private set; }
        public object ItemModel { get; private set; }
        public bool IsBound { get; private set; }

        /// <summary>
        /// Writes the model value to the view even when it has not changed.
        /// </summary>
        public bool ForceBinding { get; set; }

        internal abstract void Initialize();
        protected abstract void OnBind();
        protected abstract void OnUnBind();

        public void Bind(INotifyPropertyChanged viewModel, object itemModel)
        {
            if (IsBound)
            {
                UnBind();
            }

            ViewModel = viewModel;
            ItemModel = itemModel;
            OnBind();
            IsBound = true;
        }

        public void UnBind()
        {
            if (!IsBound)
            {
                return;
            }

            OnUnBind();
            IsBound = false;
        }

        /// <summary>
        /// Binds again to the current models, which writes the model values to the view.
        /// </summary>
        public void Refresh()
        {
            if (IsBound)
            {
                Bind(ViewModel, ItemModel);
            }
        }

        protected static Delegate ConvertDelegate(Delegate source, Type targetType)
        {
            return Delegate.CreateDelegate(targetType, source.Target, source.Method);
        }

        /// <summary>
        /// Walks the path from the model; an empty path gives the model itself.
        /// </summary>
        protected static object GetValueFromPropertyPath(string[] path, object model, out PropertyInfo propertyInfo)
        {
            propertyInfo = null;
            object value = model;
            foreach (var member in path)
            {
                if (value == null)
                {
                    return null;
                }

                propertyInfo = FindProperty(value.GetType(), member);
                if (propertyInfo == null)
                {
                    throw new Exception("Binding Error: " + value.GetType().Name + " does not contain a " + member + " Property");
                }

                value = propertyInfo.GetValue(value);
            }

            return value;
        }

        /// <summary>
        /// The object whose PropertyChanged is observed: the end of the path, or the model itself.
        /// </summary>
        protected static INotifyPropertyChanged GetBindingModelFromPropertyPath(string[] path, object model)
        {
            return GetValueFromPropertyPath(path, model, out _) as INotifyPropertyChanged;
        }

        protected void SetAndConvertValueOnModel(PropertyInfo propertyInfo, object model, string[] path, Type targetType, object value)
        {
            object owner = model;
            if (path.Length > 1)
            {
                var ownerPath = new string[path.Length - 1];
                Array.Copy(path, ownerPath, ownerPath.Length);
                owner = GetValueFromPropertyPath(ownerPath, model, out _);
            }

            propertyInfo.SetValue(owner, Convert(value?.GetType(), targetType, value));
        }

        protected void SetAndConvertValueOnView(PropertyInfo viewPropertyInfo, object view, Type sourceType, object value)
        {
            var converted = Convert(sourceType, viewPropertyInfo.PropertyType, value);
            if (UIThreadInvoker == null || UIThreadInvoker.IsUIThread)
            {
                viewPropertyInfo.SetValue(view, converted);
            }
            else
            {
                UIThreadInvoker.RunOnUIThreadAsync(() => viewPropertyInfo.SetValue(view, converted));
            }
        }

        private object Convert(Type sourceType, Type targetType, object value)
        {
            if (value == null)
            {
                return targetType.IsValueType ? Activator.CreateInstance(targetType) : null;
            }

            if (targetType.IsInstanceOfType(value))
            {
                return value;
            }

            return TypeConverter.ConvertType(sourceType ?? value.GetType(), targetType, value);
        }

        private static PropertyInfo FindProperty(Type type, string name)
        {
            var property = type.GetProperty(name);
            if (property != null)
            {
                return property;
            }

            foreach (var interfaceType in type.GetInterfaces())
            {
                property = interfaceType.GetProperty(name);
                if (property != null)
                {
                    return property;
                }
            }

            return null;
        }
    }
}
