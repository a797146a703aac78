/*
 * Tracks one view model while it is shown on Android: the view model itself, a fresh Guid, and
 * completion sources that signal when the platform view is ready, when it is dismissed and which
 * view model is the result. WaitForPresentation awaits the supplied presentation source and stores
 * the outcome in PlatformView, which stays null until then. The extension methods cast
 * PlatformView to an Android Context or Activity.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.App;

using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Core.Droid.Architecture
{
    public class ActivityPresentation : IPresentation
    {

        public ActivityPresentation(IViewModel viewModel, TaskCompletionSource<IPlatformView> presentationTaskCompletionSource)
        {
            ViewModel = viewModel;
            PresentationTaskCompletionSource = presentationTaskCompletionSource;
            DismissTaskCompletionSource = new TaskCompletionSource<bool>();
            // The presenter completes a dialog inside its lock; what awaited the dialog goes on
            // after that, so it can present the next one.
            Completion = new TaskCompletionSource<IViewModel>(TaskCreationOptions.RunContinuationsAsynchronously);
            Guid = Guid.NewGuid();
        }

        public Guid Guid { get; }

        public TaskCompletionSource<IPlatformView> PresentationTaskCompletionSource { get; }

        public TaskCompletionSource<bool> DismissTaskCompletionSource { get; }

        public IViewModel ViewModel { get; }
        public IPlatformView PlatformView { get; private set; }

        public TaskCompletionSource<IViewModel> Completion { get; }

        IViewModel IPresentation.ViewModel => ViewModel;

        public async Task WaitForPresentation()
        {
            // Until this completes, GetContext and GetActivity return null, and each also returns
            // null when the view is not of its Android type.
            PlatformView = await PresentationTaskCompletionSource.Task;
        }

        public async Task WaitForDismiss()
        {
            await DismissTaskCompletionSource.Task;
        }
    }

    public static class PresentationExtensions
    {
        public static Android.Content.Context GetContext(this IPresentation presentation)
        {
            return presentation.PlatformView as Android.Content.Context;
        }

        public static Android.App.Activity GetActivity(this IPresentation presentation)
        {
            return presentation.PlatformView as Android.App.Activity;
        }
    }
}
