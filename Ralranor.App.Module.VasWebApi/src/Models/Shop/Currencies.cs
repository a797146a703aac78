/*
 * Currency kinds: Eur is 1, and 2 to 5 are Stripes and its variants.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
    public enum Currencies
    {
        Unknown = 0,
        Eur = 1,
        Stripes = 2,
        Stripes_Child = 3,
        Stripes_U21 = 4,
        Stripes_Adults = 5,
    }
}
