/*
 * Salutation values 0 to 5, where 0 is Unknown.
 */
namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    public enum Salutations
    {
        Unknown = 0,
        Sir = 1,
        Madam = 2,
        Family = 3,
        School = 4,
        Company = 5
    }
}
