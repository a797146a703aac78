/*
 * Keeps all bindings for one view tree in a single list. CreateBindings reads each view's
 * declaration string through the platform retriever, splits it on ';' and has the factory build
 * each binding, which is initialized but not yet bound. ReBindAll then attaches every binding to a
 * view model and an optional item model. AddBindings is the other route: it takes already-built
 * bindings and binds them at once. RefreshBinding and UnBind go over the whole list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;

namespace Ralranor.App.Core.DataBinding
{
    /// <summary>
    /// Keeps the bindings of one view tree. A view's declaration may hold several bindings
    /// separated by ';'.
    /// </summary>
    public class BindingManager : IBindingManager
    {
        private readonly IBindingFactory _bindingFactory;
        private readonly IPlatformBindingDeclarationRetriever _declarationRetriever;
        private readonly IAppLog _appLog;

        public BindingManager(IBindingFactory bindingFactory, IPlatformBindingDeclarationRetriever declarationRetriever, IAppLog appLog)
        {
            _bindingFactory = bindingFactory;
            _declarationRetriever = declarationRetriever;
            _appLog = appLog;
        }

        /// <summary>
        /// The list only grows. Calling CreateBindings twice on the same views adds duplicates, and
        /// ReBindAll then binds both copies.
        /// </summary>
        public List<Binding> Bindings { get; } = new List<Binding>();

        /// <summary>
        /// Each binding is added to the list before it is bound, so it stays listed even if Bind
        /// throws.
        /// </summary>
        public void AddBindings(INotifyPropertyChanged viewModel, object itemModel, params Binding[] bindings)
        {
            foreach (var binding in bindings)
            {
                Bindings.Add(binding);
                binding.Bind(viewModel, itemModel);
            }
        }

        /// <summary>
        /// Convenience overload for bindings that use only the view model. The item model is null.
        /// </summary>
        public void AddBindings(INotifyPropertyChanged viewModel, params Binding[] bindings)
        {
            AddBindings(viewModel, null, bindings);
        }

        public void CreateBindings(IEnumerable<object> views)
        {
            foreach (var view in views)
            {
                var declarations = _declarationRetriever.GetBindingDeclaration(view);
                if (string.IsNullOrWhiteSpace(declarations))
                {
                    continue;
                }

                // For example, "OneWay:Text:Name; Command:Click:Save;" gives two declarations: the
                // empty tail is dropped, and whitespace-only pieces are filtered out.
                foreach (var declaration in declarations.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                             .Where(d => !string.IsNullOrWhiteSpace(d)))
                {
                    // A bad declaration is logged and skipped, so the view's other bindings are
                    // still created.
                    try
                    {
                        Bindings.Add(_bindingFactory.CreateBinding(declaration, view));
                    }
                    catch (Exception ex)
                    {
                        _appLog.Ex("Binding declaration failed: " + declaration, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Passes the same models to every binding, for instance when a list cell is reused for
        /// another item.
        /// </summary>
        public void ReBindAll(INotifyPropertyChanged viewModel, object itemModel)
        {
            foreach (var binding in Bindings)
            {
                binding.Bind(viewModel, itemModel);
            }
        }

        public void RefreshBinding()
        {
            foreach (var binding in Bindings)
            {
                binding.Refresh();
            }
        }

        /// <summary>
        /// Bindings stay in the list after this, so ReBindAll can attach them again.
        /// </summary>
        public void UnBind()
        {
            foreach (var binding in Bindings)
            {
                binding.UnBind();
            }
        }
    }
}
