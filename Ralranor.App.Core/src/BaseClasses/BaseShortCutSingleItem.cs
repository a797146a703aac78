/*
 * Immutable shortcut description whose type, title, subtitle and icon name are fixed in the
 * constructor, together with a delegate that Execute runs.
 */
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Definitions;
using System.Threading.Tasks;

namespace Ralranor.App.Core.BaseClasses
{
    public class BaseShortCutSingleItem : IShortCutSingleItem
    {
        private readonly System.Func<Task> _executeTask;

        public BaseShortCutSingleItem(string type, string title, string subTitle, string icon, System.Func<Task> executeTask)
        {
            _executeTask = executeTask;
            ShortCutType = type;
            Title = title;
            SubTitle = subTitle;
            ShortCutIcon = icon;
        }

        public string ShortCutType { get; }
        public string Title { get; }

        public string SubTitle { get; }

        /// <summary>
        /// From the Grpahics Text Input value name on target platform
        /// </summary>
        public string ShortCutIcon { get; }

        public Task Execute()
        {
            // Returns null instead of a Task when no delegate was passed, so callers must check
            // the result before awaiting it.
            return _executeTask?.Invoke();
        }
    }
}
