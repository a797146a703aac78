/*
 * Screen classes: all is 0, X1 to X3 are 1 to 3, then Nodpi to Xxxhdpi.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Settings
{
    public enum ScreenClass
    {
        all=0,
        X1=1,
        X2=2,
        X3=3,
        Nodpi=4,
        Mdpi=5,
        Hdpi=6,
        Xhdpi=7,
        Xxhdpi=8,
        Xxxhdpi=9
    }
}
