/*
 * Holds two card numbers as strings, both null until assigned.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.User
{
    public class LocalOnlyUserData
    {
        public string SocialPassNumber { get; set; }
        public string ApprenticeCardNumber { get; set; }
    }
}
