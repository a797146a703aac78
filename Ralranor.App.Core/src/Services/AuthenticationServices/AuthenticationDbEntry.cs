/*
 * Key-value database record holding whether fingerprint and PIN are in use, the stored PIN and the
 * user.
 */
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Core.Services.AuthenticationServices
{
    public class AuthenticationDbEntry : IKeyValueDatabaseEntry
    {
        public bool FingerprintIsUsed { get; set; }
        public bool PinIsUsed { get; set; }
        
        public string Pin { get; set; }
        public string User { get; set; }
    }
}
