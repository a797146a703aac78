/*
 * Names the three permission kinds a permission overlay can be of.
 */
namespace Ralranor.App.Dordalio.Utilities
{
    public enum PermissionOverlayType
    {
        Location,
        Notification,
        Bluetooth
    }
}
