/*
 * Holds the user's credentials and login data, the target system, a double opt-in flag and a
 * Func<Task> to run on unauthorized logins, with DbKey as a fixed storage key.
 */
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Account;
using System;
using System.Threading.Tasks;

namespace Ralranor.App.Module.VasWebApi
{
    public class VasWebApiSession : IVasWebApiSession
    {
        /// <summary>
        /// nameof yields "VasWebApiSession", so renaming the class changes the key.
        /// </summary>
        public const string DbKey = nameof(VasWebApiSession);
        public Credentials Credentials { get; set; }

        public LoginData LoginData { get; set; }

        public bool DoubleOptInComplete { get; set; }

        public TargetSystem TargetSystem { get; set; }

        public VasWebApiSession()
        {
            DoubleOptInComplete = false;
        }

        /// <summary>
        /// Clears only login data and credentials; DoubleOptInComplete, TargetSystem and
        /// LoginUnauthorizedAction keep their values.
        /// </summary>
        public void ResetSession()
        {
            LoginData = null;
            Credentials = null;
        }

        public Func<Task> LoginUnauthorizedAction { get; set; }

        public override string ToString() =>  $"Session: {Credentials?.Email ?? "no user"}";
    }
}
