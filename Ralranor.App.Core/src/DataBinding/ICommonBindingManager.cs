/*
 * Contract for binding one reference-type item through a set of binders, and for unbinding.
 */
using Ralranor.App.Core.Contracts;
using System.Collections.Generic;

namespace Ralranor.App.Core.DataBinding
{
    public interface ICommonBindingManager
    {
        void BindItem<T>(T item) where T : class;

        void UnBind();

        void AddBindings(IEnumerable<IBinder> bindings);
    }
}
