/*
 * Holds a forgot-password email, fixed at construction, and a settable culture name defaulting to
 * de-DE.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Account
{
    public class ForgotPasswordData
    {
        public ForgotPasswordData(string email)
        {
            Email = email;
        }

        public string Email { get; }

        public string CultureName { get; set; } = "de-DE";
    }
}
