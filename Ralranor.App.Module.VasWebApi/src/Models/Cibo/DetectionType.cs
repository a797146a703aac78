/*
 * Four detection kinds numbered 0 to 3; CiCo is the default.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Cibo
{
    public enum DetectionType
    {
        CiCo = 0,
        CiBo = 1,
        BiCo = 2,
        BiBo = 3
    }
}
