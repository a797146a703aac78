/*
 * Packages the arguments of a runtime permission result as event data; the Permissions and
 * GrantResults arrays are stored as the caller passed them and pair up by index.
 */
using System;
using Android.Content.PM;

namespace Ralranor.App.Core.Droid.Architecture
{
    public class PermissionRequestResultEventArgs : EventArgs
    {
        public PermissionRequestResultEventArgs(int requestCode, string[] permissions, Permission[] grantResults)
        {
            RequestCode = requestCode;
            Permissions = permissions;
            GrantResults = grantResults;
        }
        public Permission[] GrantResults { get; }

        public string[] Permissions { get; }

        public int RequestCode { get; }
    }
}
