/*
 * Holds IBinder instances and drives them together. BindItem hands the item to item binders, calls
 * the parameterless Bind on model binders, and skips any other binder. UnBind calls Unbind on all
 * of them.
 */
using System.Collections.Generic;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.DataBinding
{
    /// <summary>
    /// Binds items and models through the IBinder instances added to it.
    /// </summary>
    public class CommonBindingManager : ICommonBindingManager
    {
        /// <summary>
        /// The list only grows. A binder added twice is bound twice.
        /// </summary>
        private readonly List<IBinder> _binders = new List<IBinder>();

        public void AddBindings(IEnumerable<IBinder> bindings)
        {
            _binders.AddRange(bindings);
        }

        public void BindItem<T>(T item) where T : class
        {
            foreach (var binder in _binders)
            {
                // The item check comes first, so a binder that is both kinds receives the item.
                if (binder is IItemBinder itemBinder)
                {
                    itemBinder.Bind(item);
                }
                else if (binder is IModelBinder modelBinder)
                {
                    modelBinder.Bind();
                }
            }
        }

        public void UnBind()
        {
            foreach (var binder in _binders)
            {
                binder.Unbind();
            }
        }
    }
}
