/*
 * Tracks what is on screen as one main presentation plus a stack of dialog presentations, and
 * leaves the actual showing and hiding to platform subclasses through the abstract On methods.
 * Presenting a dialog looks up a view type from the registered view-model-to-view mappings, then
 * creates the presentation under the async Lock, pushes it and raises PresentationChanged. The
 * blocking variant then waits on the presentation's Completion, which DismissDialogAsync resolves
 * after popping the dialog. DismissDialogAsync unwinds dialogs from the top until the requested
 * one is gone, and each view model can veto. Message boxes take the same Lock, except during a
 * dismissal, when _allowMessageWhileDismissingDialog lets them through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Core.Utilities;

namespace Ralranor.App.Core.Architecture
{
    public abstract class Presenter : IPresenter
    {
        /// <summary>
        /// Serializes dialog stack changes and message boxes, and is held across the awaited
        /// platform calls.
        /// </summary>
        protected readonly AsyncLock Lock = new AsyncLock();
        /// <summary>
        /// Holds the topmost dialog at the top; MainPresentation is kept separately and never
        /// pushed here.
        /// </summary>
        protected readonly Stack<IPresentation> DialogPresentationStack;
        protected readonly IAppLog AppLog;
        private readonly Dictionary<Type, Type> _viewModelTypeToViewType;

        /// <summary>
        /// True only while DismissDialogAsync is asking view models to dismiss. ShowMessageAsync
        /// then skips Lock, which the dismissal already holds, so a view model can show a message
        /// from its dismiss handler.
        /// </summary>
        private bool _allowMessageWhileDismissingDialog;

        protected Presenter(IAppLog appLog, IPresentationTracker presentationTracker = null)
        {
            this.AppLog = appLog;
            this.DialogPresentationStack = new Stack<IPresentation>();
            this._viewModelTypeToViewType = new Dictionary<Type, Type>();
            if (presentationTracker != null)
            {
                // Every presentation change, including each dialog popped during one dismissal,
                // starts a tracking call that is passed to DoNotWait with the log instead of being
                // awaited.
                this.PresentationChanged += (s, e) => presentationTracker.TrackPresentation().DoNotWait(this.AppLog);
            }
        }

        public IPresentation MainPresentation { get; private set; }

        public IViewModel MainViewModel => this.MainPresentation?.ViewModel;

        public IPresentation TopPresentation
        {
            get
            {
                lock (this.Lock)
                {
                    // With no dialogs this is MainPresentation, which is null before the first
                    // PresentMainViewAsync.
                    return this.DialogPresentationStack.Count > 0 ? this.DialogPresentationStack.Peek() : this.MainPresentation;
                }
            }
        }

        public IViewModel TopViewModel => this.TopPresentation?.ViewModel;

        public IViewModel BelowTopViewModel
        {
            get
            {
                // Ordered topmost first, so index 1 is the presentation directly under the top
                // one.
                var presentationList = this.CurrentPresentationStack.ToList();

                // The list always holds the main entry even when it is null, so with one dialog
                // and no main view the count is 2 and the result is null.
                if (presentationList.Count < 2)
                {
                    return null;
                }

                return presentationList[1]?.ViewModel;
            }
        }

        public IEnumerable<IPresentation> CurrentPresentationStack
        {
            get
            {
                // A Stack enumerates top to bottom, so Reverse yields the dialogs bottom-up, and
                // pushing them after the main entry rebuilds the full stack. For main M and
                // dialogs pushed A then B, the result is B, A, M.
                var reverseStack = new Stack<IPresentation>();
                reverseStack.Push(this.MainPresentation);

                foreach (var dialogPresentation in this.DialogPresentationStack.Reverse())
                {
                    reverseStack.Push(dialogPresentation);
                }

                return reverseStack.ToList();
            }
        }

        public string PresentationPath
        {
            get
            {
                var builder = new StringBuilder();
                // Reversed so the path runs from the main view outward. With the B, A, M example
                // and an active sub view model S under A, the path is "M/A/S/B/", built from each
                // view model's Name.
                foreach (var p in this.CurrentPresentationStack.Reverse().Where(p => p != null))
                {
                    builder.Append(p.ViewModel.Name + "/");
                    if (p.ViewModel.ActiveSubViewModel != null)
                    {
                        builder.Append(p.ViewModel.ActiveSubViewModel.Name + "/");
                    }
                }

                return builder.ToString();
            }
        }

        public IEnumerable<IViewModel> CurrentViewModelStack => this.CurrentPresentationStack.Where(p => p != null).Select(p => p.ViewModel).ToList();

        public event EventHandler<PresentationChangedEventArgs> PresentationChanged;

        public async Task<IPresentation> PresentDialogAsync(
            IViewModel viewModel,
            IPresentationConfig presentationConfig = null)
        {
            IPresentation presentation = null;

            using (await this.Lock.LockAsync())
            {
                var viewType = this.GetViewType(viewModel);

                viewModel.NotifyPresentation();
                // The platform call runs while Lock is held; IsDialog is set on the returned view
                // before the presentation is pushed and announced.
                presentation = await this.OnPresentDialogAsync(viewModel, viewType, presentationConfig);
                presentation.PlatformView.IsDialog = true;
                this.DialogPresentationStack.Push(presentation);
                this.OnPresentationChanged();
            }

            // Lock is already released here, so DismissDialogAsync can take it and complete this
            // presentation; the returned task finishes only after the dialog is dismissed.
            await presentation.ViewModel.NotifyPresentationCompletedAsync();
            await presentation.Completion.Task;

            return presentation;
        }

        public async Task<IPresentation> PresentNonBlockingDialogAsync(IViewModel viewModel)
        {
            IPresentation presentation = null;

            using (await this.Lock.LockAsync())
            {
                var viewType = this.GetViewType(viewModel);

                viewModel.NotifyPresentation();
                presentation = await this.OnPresentDialogAsync(viewModel, viewType);
                presentation.PlatformView.IsDialog = true;
                this.DialogPresentationStack.Push(presentation);
                this.OnPresentationChanged();
            }

            // Unlike PresentDialogAsync, returns as soon as the view model has been told that
            // presentation completed, without waiting for dismissal.
            await presentation.ViewModel.NotifyPresentationCompletedAsync();

            return presentation;
        }

        public async Task<IPresentation> PresentMainViewAsync(IViewModel viewModel)
        {
            // All dialogs are cleared before the main view is replaced.
            await this.DismissAllDialogsAsync();

            if (this.MainPresentation?.PlatformView != null)
            {
                // The old main view is dismissed and cleared only when it has a platform view; the
                // 30 ms pause separates that dismissal from the new presentation.
                this.MainPresentation.PlatformView.DismissView(false);

                await Task.Delay(30);

                this.MainPresentation = null;
            }

            var viewType = this.GetViewType(viewModel);

            viewModel.NotifyPresentation();
            var presentation = await this.OnPresentMainViewAsync(viewModel, viewType);
            presentation.PlatformView.IsDialog = false;
            this.MainPresentation = presentation;

            this.OnPresentationChanged();

            await presentation.ViewModel.NotifyPresentationCompletedAsync();

            return presentation;
        }

        public Task<int> ShowMessageAsync(
            IUserTracker userTracker,
            string trackableName,
            string message,
            string header,
            IUITestAutomationId testAutomationId,
            params string[] buttonNames)
        {
            // A null tracker skips tracking; the message is shown either way.
            userTracker?.TrackPages(trackableName);

            return this.ShowMessageAsync(message, header, testAutomationId, buttonNames);
        }

        public virtual void TriggerPresentationChangedEvent()
        {
            this.OnPresentationChanged();
        }

        public async Task<bool> DismissDialogAsync(IViewModel viewModel)
        {
            using (await this.Lock.LockAsync())
            {
                // With an empty dialog stack nothing is dismissed and the result is false.
                if (this.DialogPresentationStack.Count > 0)
                {
                    // A null view model means the current top dialog.
                    if (viewModel == null)
                    {
                        var topPresentation = this.DialogPresentationStack.Peek();

                        viewModel = topPresentation.ViewModel;
                    }
                    else if (this.DialogPresentationStack.All(p => p.ViewModel.Identifier != viewModel.Identifier))
                    {

                        // A view model that is not in the stack, compared by Identifier, leaves
                        // the stack untouched.
                        return false;
                    }

                    try
                    {
                        // Keep unwinding ViewModels until we've dismissed the one that was requested.
                        do
                        {
                            this._allowMessageWhileDismissingDialog = true;

                            // If the top ViewModel is dismissable, allow it to auto dismiss, making the next one active.
                            var presentation = this.DialogPresentationStack.Peek();

                            // The dialogs above the requested one are asked in turn, from the top.
                            // The first that answers false stops the unwinding and the call
                            // returns false; dialogs already popped stay dismissed and the rest
                            // stay in place.
                            var viewModelIsDismissed = await presentation.ViewModel.NotifyDismissAsync();

                            if (viewModelIsDismissed)
                            {
                                // Popped before the platform dismissal and before Completion is
                                // resolved, so when Completion is resolved the dialog is already
                                // off the stack and its view dismissed.
                                this.DialogPresentationStack.Pop();

                                await this.OnDismissDialogAsync(presentation);

                                await Task.Delay(20);

                                // TrySetResult does not throw if Completion was already completed.
                                presentation.Completion.TrySetResult(presentation.ViewModel);

                                this.OnPresentationChanged();
                            }
                            else
                            {
                                this._allowMessageWhileDismissingDialog = false;
                                return false;
                            }
                        } while (this.DialogPresentationStack.Any(p => p.ViewModel.Identifier == viewModel.Identifier));

                        // Reached once no dialog with the requested Identifier remains, so that
                        // dialog and every dialog above it are gone.
                        this._allowMessageWhileDismissingDialog = false;
                        return true;
                    }
                    catch (Exception ex)
                    {
                        // An exception from a view model or from the platform is logged and the
                        // method falls through to return false, with the flag cleared; dialogs
                        // already popped stay popped.
                        this.AppLog.Ex("DismissDialogAsync Exception: ", ex);
                    }
                }

                this._allowMessageWhileDismissingDialog = false;
                return false;
            }
        }

        public async Task<bool> DismissAllDialogsAsync()
        {
            var dismissed = await this.OnDismissAllDialogsAsync();

            return dismissed;
        }

        public async Task<int> ShowMessageAsync(string message, string header, IUITestAutomationId testAutomationId, params string[] buttonNames)
        {
            var index = -1;
            // While a dismissal is running and holding Lock, the message is shown without taking
            // Lock.
            if (this._allowMessageWhileDismissingDialog)
            {
                index = await this.OnShowMessageAsync(message, header, testAutomationId, buttonNames);
            }
            else
            {
                using (await this.Lock.LockAsync())
                {
                    index = await this.OnShowMessageAsync(message, header, testAutomationId, buttonNames);
                }
            }

            return index;
        }

        public abstract Task<int> OnShowMessageAsync(string message, string header, IUITestAutomationId testAutomationId, params string[] buttonNames);

        protected abstract Task<IPresentation> OnPresentDialogAsync(IViewModel viewModel, Type viewType, IPresentationConfig presentationConfig = null);

        protected abstract Task<IPresentation> OnPresentMainViewAsync(IViewModel viewModel, Type viewType);

        protected abstract Task OnDismissDialogAsync(IPresentation presentation);

        protected abstract Task<bool> OnDismissAllDialogsAsync();

        protected virtual void OnPresentationChanged()
        {
            // Passes TopPresentation, so handlers see the top dialog or, when there is none, the
            // main presentation.
            this.PresentationChanged?.Invoke(this, new PresentationChangedEventArgs(this.TopPresentation));
        }

        public void AddModelToViewAssociation<TViewModel, TView>() where TViewModel : IViewModel where TView : IPlatformView
            => this._viewModelTypeToViewType[typeof(TViewModel)] = typeof(TView);

        protected virtual Type GetViewType<T>(T viewModel) where T : IViewModel
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException(nameof(viewModel));
            }

            this.AppLog.Verbose($"Getting view for type {typeof(T)}");

            // The exact lookup uses the static type argument T, not the runtime type. A view model
            // passed as IViewModel matches only a mapping registered for IViewModel itself, and
            // otherwise falls through to the interface search.
            if (this._viewModelTypeToViewType.TryGetValue(typeof(T), out var viewType))
            {
                this.AppLog.HyperVerbose($"Found view {viewType} for type {typeof(T)}");
                return viewType;
            }

            this.AppLog.Verbose($"Getting view for interfaces of type {viewModel.GetType()}");

            var type = viewModel.GetType();
            Type lastInterfaceType = null;
            Type lastView = null;
            // Searches the runtime type's interfaces and keeps the most specific match. An
            // interface that is a base of the last matched interface is skipped, and so is a
            // mapped view that is a base of the last chosen view. For example, with IViewModel
            // mapped to V and IFooViewModel, which extends IViewModel, mapped to FooView: if
            // IFooViewModel comes first, IViewModel is skipped and FooView is returned.
            foreach (var interfaceType in type.GetInterfaces())
            {
                if (lastInterfaceType != null && interfaceType.IsAssignableFrom(lastInterfaceType))
                {
                    // Don't look at the interface, because we've seen a more specific one already. 
                    this.AppLog.Verbose($"Skipping interface type {interfaceType}");
                    continue;
                }

                this.AppLog.Verbose($"Getting view for interface type {interfaceType}");
                if (this._viewModelTypeToViewType.TryGetValue(interfaceType, out var iviewType))
                {
                    if (lastView != null && iviewType.IsAssignableFrom(lastView))
                    {
                        // Don't set the view based on iViewType because we've found a more specific implementation already
                        this.AppLog.Verbose($"Skipping {iviewType} for interface type {interfaceType}");
                        continue;
                    }

                    this.AppLog.Verbose($"Found view {iviewType} for interface type {interfaceType}");
                    lastInterfaceType = interfaceType;
                    lastView = iviewType;
                }
            }

            // Null when neither the exact type nor any interface has a mapping.
            return lastView;
        }
    }
}
