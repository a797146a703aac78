/*
 * View model that adds only an array of objects to share on top of ViewModel's common services and
 * identity.
 */
using Newtonsoft.Json;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Core.Architecture
{
    public class SharingViewModel : ViewModel, ISharingViewModel
    {
        public SharingViewModel(ICoreApp coreApp) : base(coreApp)
        {
        }

        public object[] ItemsToShare { get; set; }
    }

}
