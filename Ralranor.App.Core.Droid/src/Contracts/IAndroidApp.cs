/*
 * Android app context that also exposes the current Activity and a theme resource id.
 */
namespace Ralranor.App.Core.Droid.Contracts;

using Android.App;
using Architecture;
using Core.Architecture;
using Core.Contracts;

public interface IAndroidApp : IAppContext, IPlatformBindingDeclarationRetriever
{
    Activity Context { get; set; }
    int ThemeResourceId { get; }
}
