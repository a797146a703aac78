using System.Collections.Generic;

namespace Ralranor.App.Core.DataBinding
{
    /// <summary>
    /// Binding declarations in code, each with the view it applies to.
    /// </summary>
    public class BindingsCollection : List<KeyValuePair<string, object>>
    {
        public void Add(string declaration, object view)
        {
            Add(new KeyValuePair<string, object>(declaration, view));
        }
    }
}
