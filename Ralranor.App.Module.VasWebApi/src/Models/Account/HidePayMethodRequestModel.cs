/*
 * Model that names a pay method to hide by its identifier string.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Account
{
    public class HidePayMethodRequestModel
    {
        public string PayMethodIdent { get; set; }
    }
}
