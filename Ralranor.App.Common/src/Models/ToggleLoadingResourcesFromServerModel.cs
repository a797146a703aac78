/*
 * A key-value database entry that records whether resources are loading, with a text built from
 * that flag.
 */
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Common.Models
{
    public class ToggleLoadingResourcesFromServerModel : IKeyValueDatabaseEntry
    {
        public bool IsLoading { get; set; }

        private readonly string _text = "Loading Resources from Server: ";

        /// <summary>
        /// Rebuilt on each read; for example, IsLoading true gives the prefix followed by Yes.
        /// </summary>
        public string Text => _text + (IsLoading ? "Yes" : "No");
    }
}
