namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
    /// <summary>
    /// Unlike Account.Gender, this has no Divers value.
    /// </summary>
    public enum Genders
    {
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
