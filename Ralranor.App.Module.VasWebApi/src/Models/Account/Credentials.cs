/*
 * Immutable login data made of an email plus a password or a token, all set through the
 * constructor.
 */
using System;

namespace Ralranor.App.Module.VasWebApi.Models.Account
{
    public class Credentials
    {
        public Credentials(string email, string password, string token)
        {
            Email = email;
            Password = password;
            Token = token;
        }

        public string Email { get; }

        /// <summary>
        /// Needs a non-empty Email and at least one non-empty Password or Token. A value of only
        /// whitespace still counts as filled.
        /// </summary>
        public bool IsComplete => !String.IsNullOrEmpty(Email) && (!String.IsNullOrEmpty(Password) || !String.IsNullOrEmpty(Token));

        public string Password { get; }

        public string Token { get; }

        /// <summary>
        /// Prints fixed asterisks instead of the password and shows only whether Token is non-null.
        /// </summary>
        public override string ToString() => $"User: {Email} Password: ********** Token {Token != null}";
    }
}
