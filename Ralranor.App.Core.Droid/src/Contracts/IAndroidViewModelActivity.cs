/*
 * Contract for an activity that hosts view models. It carries CoreApp and its presentation, raises
 * permission and activity-result events, and can be told that a fragment failed to create.
 */
namespace Ralranor.App.Core.Droid.Contracts;

using System;
using Architecture;
using Core.Architecture;

public interface IAndroidViewModelActivity
{
    ICoreApp CoreApp { get; set; }
    ActivityPresentation Presentation { get; }

    /// <summary>
    /// Raised when Activity.OnRequestPermissionsResult() is called
    /// </summary>
    event EventHandler<PermissionRequestResultEventArgs> RequestPermissionsResult;
    event EventHandler<ActivityResultEventArgs> ActivityResultEvent;

    void FragmentOnCreateFailed();
}
