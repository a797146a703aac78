namespace Ralranor.App.Core.Contracts
{
    /// <summary>
    /// The platform's own permission handling, to which the shared permission helper passes every call.
    /// </summary>
    public interface IPlatformPermissionHelper : IPermissionHelper
    {
    }
}
