/*
 * Immutable email and password pair with a completeness check and a ToString that masks the
 * password.
 */
using System;

namespace Ralranor.App.Module.VasWebApi.Models.NorraviaSSO
{
    public class NorraviaConfirmMailData
    {
        public NorraviaConfirmMailData(string email, string password)
        {
            Email = email;
            Password = password;
        }

        public string Email { get; }

        /// <summary>
        /// Both values must be non-empty. A value of only whitespace still passes.
        /// </summary>
        public bool IsComplete => !String.IsNullOrEmpty(Email) && !String.IsNullOrEmpty(Password);

        public string Password { get; }

        public override string ToString() => "User: " + Email + " Password: **********";
    }
}
