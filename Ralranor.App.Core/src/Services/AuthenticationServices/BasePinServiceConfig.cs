using System;
using Ralranor.App.Core.Contracts;
using System.Threading.Tasks;

namespace Ralranor.App.Core.Services.AuthenticationServices
{
    // Config class to hold all configurable data or callbacks for this service
    // If values weren't set, a default value should be set
    public class BasePinServiceConfig
    {
        /// <summary>
        /// Holds the default pin length
        /// </summary>
        const int DefaultPinLength = 4;

        /// <summary>
        /// Initializes a new instance
        /// </summary>
        public BasePinServiceConfig()
        {
            // Defaults to 4 digits unless the host sets another length.
            PinLength = DefaultPinLength;
        }

        /// <summary>
        /// Supplies the current user's mail; entries are kept per mail.
        /// </summary>
        public Func<Task<string>> GetUserMail { get; set; }

        public AuthenticateForPinReset AuthenticateForPinReset { get; set; }

        public int PinLength { get; set; }

        public Func<int, bool, Task<IPinSetupViewModel>> CreatePinSetupViewModel { get; set; }

        public Func<int, string, Task<IPinAuthenticationViewModel>> CreatePinAuthenticationViewModel { get; set; }

        /// <summary>
        /// Key under which PIN data is stored in the database.
        /// </summary>
        public string DataBaseKey { get; set; }

        public string SetupPinCodeAdditionalMessageText { get; set; }

        public string SetupPinCodeAdditionalMessageHeader { get; set; }

        public string AlertExecuteActionText { get; set;}

        public string AlertCancelActionText { get; set; }
    }
}
