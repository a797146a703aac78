namespace Ralranor.App.Module.VasWebApi.Models.Account
{
    /// <summary>
    /// Unknown is 0, so an unset field reads as Unknown.
    /// </summary>
    public enum Gender
    {
        Unknown = 0,
        Male = 1,
        Female = 2,
        Divers = 3
    }
}
