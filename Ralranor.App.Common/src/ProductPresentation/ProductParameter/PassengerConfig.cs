/*
 * Carries the texts used to build passenger entries: a format string for each entry's title and
 * the hints for the name fields.
 */
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.ProductPresentation.ProductParameter
{
    public class PassengerConfig
    {
        public string PassengerFormatString { get; set; }

        public string FirstNameHint { get; set; }
        public string LastNameHint { get; set; }

        public PassengerConfig()
        {

        }
    }
}
