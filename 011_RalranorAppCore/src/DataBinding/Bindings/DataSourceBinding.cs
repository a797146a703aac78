using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;

namespace Ralranor.App.Core.DataBinding.Bindings
{
    /// <summary>
    /// "DataSource:ViewProperty:ModelPath": hands the model's data source to the view, one way.
    /// </summary>
    public class DataSourceBinding : NWayBinding
    {
        public DataSourceBinding(IAppLog appLog, ITypeConverter typeConverter, IUIThreadInvoker uiThreadInvoker)
            : base(appLog, typeConverter, uiThreadInvoker)
        {
        }
    }
}
