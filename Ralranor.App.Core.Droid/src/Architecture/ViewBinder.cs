using System.Collections.Generic;
using System.ComponentModel;
using Android.Views;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.DataBinding;
using Ralranor.App.Core.Droid.Contracts;

namespace Ralranor.App.Core.Droid.Architecture
{
    /// <summary>
    /// Binds an inflated view tree to its view model: the platform widgets get the app, and each view
    /// whose tag declares bindings is bound.
    /// </summary>
    internal static class ViewBinder
    {
        internal static IBindingManager Bind(ICoreApp coreApp, View root, INotifyPropertyChanged viewModel)
        {
            var bindingManager = coreApp.GetService<IBindingManager>();

            if (root is ViewGroup group)
            {
                foreach (var coreAppView in ViewHierarchyWalker.FindAllViews<ICoreAppView>(group))
                {
                    coreAppView.CoreApp = coreApp;
                }

                bindingManager.CreateBindings(ViewHierarchyWalker.FindAllViewsWithBindings(group));
            }
            else
            {
                if (root is ICoreAppView coreAppView)
                {
                    coreAppView.CoreApp = coreApp;
                }

                bindingManager.CreateBindings(new List<object> { root });
            }

            bindingManager.ReBindAll(viewModel, null);
            return bindingManager;
        }
    }
}
