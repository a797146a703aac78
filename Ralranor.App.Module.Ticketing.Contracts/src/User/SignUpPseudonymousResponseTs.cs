/*
 * Returns the account's username and password as plain strings.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.User
{
    public class SignUpPseudonymousResponseTs
    {
        public string Username { get; set; }

        public string Password { get; set; }
    }
}
