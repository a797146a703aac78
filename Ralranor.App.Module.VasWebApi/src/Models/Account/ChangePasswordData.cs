/*
 * Immutable pair of old and new password, set once through the constructor without any checks.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Account
{
    public class ChangePasswordData
    {
        public ChangePasswordData(string oldPassword, string newPassword)
        {
            OldPassword = oldPassword;
            NewPassword = newPassword;
        }

        public string OldPassword { get; }

        public string NewPassword { get; }
    }
}
