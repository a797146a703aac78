/*
 * Describes one tab category button: its title, style, action and active state, where only
 * IsActive goes through the base class's Get and Set.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Common.Models
{
    public class TabCategoryButtonModel : MonitoredObject
    {
        public ITextResource Title { get; set; }
        public TabCategoryButtonStyleModel Style { get; set; }
        public bool IsActive
        {
            get => Get<bool>();
            set => Set(value);
        }
        public ICommand Action { get; set; }

        /// <summary>
        /// Needs the core app only to build the style, which reads its font from the app's
        /// services.
        /// </summary>
        public TabCategoryButtonModel(ICoreApp coreApp)
        {
            Style = new TabCategoryButtonStyleModel(coreApp);
        }
    }
}
