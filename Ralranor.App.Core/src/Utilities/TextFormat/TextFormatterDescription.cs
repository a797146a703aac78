/*
 * Groups several format descriptions into one formatter configuration.
 */
using System.Collections.Generic;

namespace Ralranor.App.Core.Utilities.TextFormat
{
    public class TextFormatterDescription
    {
        public List<TextFormatDescription> Descriptions { get; set; }
    }
}
