/*
 * Holds one shared set of named test options that tests switch on and read back. Options are
 * stored by name only, so setting one replaces any earlier option with the same name, and Get
 * returns the stored instance with its parameters rather than the one passed in. An option can
 * carry parameters written into its name as pipe-separated tokens, and converting it to a string
 * rebuilds that form. Reset clears every option.
 */
using System.Collections.Generic;
using System.Linq;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.UITest.Shared
{
    /// <summary>
    /// Simulates an adjustable environment for the tests
    /// </summary>
    public class UITestEnvironment
    {
        public static readonly UITestEnvironment Instance = new UITestEnvironment();

        private Dictionary<string, Option> _options = new Dictionary<string, Option>();



        public static Option ASK_FOR_UPDATING_APP = new Option(nameof(ASK_FOR_UPDATING_APP));



        public static Option OLD_APP_VERSION = new Option(nameof(OLD_APP_VERSION));



        public static Option SET_TARIFF_POINT_SELECTION = new Option(nameof(SET_TARIFF_POINT_SELECTION));



        public static Option SHOW_LOCATION_PERMISSION_DIALOG = new Option(nameof(SHOW_LOCATION_PERMISSION_DIALOG));



        public static Option SHOW_NOTIFICATION_PERMISSION_DIALOG = new Option(nameof(SHOW_NOTIFICATION_PERMISSION_DIALOG));



        public static Option ENQUIRY_USER_LOCATION = new Option(nameof(ENQUIRY_USER_LOCATION));



        private UITestEnvironment()
        {
        }



        public bool IsSet(Option option)
        {
            return _options.ContainsKey(option.Name);
        }



        public void Set(Option option)
        {
            _options[option.Name] = option;
        }



        /// <summary>
        /// Returns null, not a default, when no option with that name is set.
        /// </summary>
        public Option Get(Option option)
        {
            if (!_options.ContainsKey(option.Name))
            {
                return null;
            }
            return _options[option.Name];
        }



        public void Reset()
        {
            _options.Clear();
        }



        public class Option
        {
            public string Name { get; }
            public string[] Parameters { get; }



            private Option()
            {
            }



            /// <summary>
            /// A name containing a pipe is split: "X|a|b" gives Name "X" and Parameters ["a","b"],
            /// and the parameters argument is then ignored.
            /// </summary>
            public Option(string name, string[] parameters = null)
            {
                if (name.Contains("|"))
                {
                    var tokens = name.Split('|');
                    Name = tokens[0];
                    Parameters = tokens.Skip(1).ToArray();
                }
                else
                {
                    Name = name;
                    // Parameters is never null after construction, which ToString relies on.
                    Parameters = parameters ?? new string[0];
                }
            }



            public override string ToString()
            {
                if (Parameters.Length == 0)
                {
                    return Name;
                }
                // Rebuilds the pipe form, so new Option(o.ToString()) yields the same name and
                // parameters.
                return Name + "|" + string.Join("|", Parameters);
            }



            public static implicit operator string(Option input)
            {
                return input.ToString();
            }
        }
    }
}
