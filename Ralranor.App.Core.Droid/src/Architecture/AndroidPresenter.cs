/*
 * Maps view models to Android activities, layouts and fragments, and drives how they are shown and
 * dismissed. Registrations made through the Add…Association methods are looked up by the view
 * model's runtime type, falling back to the nearest registered base type and then to the optional
 * provider delegates. Presenting a main view or a dialog creates an ActivityPresentation, stores
 * it under a new Guid, and passes that Guid as an intent extra. The started activity can then find
 * its presentation through GetPresentationFromGuid. Dismissal waits for the presentation beneath
 * to settle, points the app's Context back at its activity, and drops the dismissed entry from the
 * table.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.Core.App;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using RecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Droid.Contracts;
using Ralranor.App.Core.Droid.Utilities;
using Ralranor.App.Core.Droid.Widget;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using static Android.Views.View;

namespace Ralranor.App.Core.Droid.Architecture
{
    /// <summary>
    /// Fallback hooks consulted only when no explicit registration matches; each one is stored in a
    /// setter-only property below.
    /// </summary>
    public delegate RecyclerView.ViewHolder BindingViewHolderProviderDelegate(ViewGroup parent, int viewType);
    public delegate int LayoutProviderDelegate(INotifyPropertyChanged viewModel);
    public delegate int ListItemLayoutProviderDelegate(INotifyPropertyChanged viewModel, object item);
    public delegate Type ViewTypeLayoutProviderDelegate(INotifyPropertyChanged viewModel);

    public class AndroidPresenter : Presenter, IAndroidPresenter
    {
        /// <summary>
        /// Intent extra key that carries the presentation Guid, as a string, from the presenter to
        /// the started activity.
        /// </summary>
        public const string GuidIntentKey = "ParaKey";
        public const string SubViewKey = "SubView";

        /// <summary>
        /// Fragment factories keyed by view model type; each entry casts the IViewModel back to the
        /// registered type before calling the caller's factory.
        /// </summary>
        private readonly Dictionary<Type, Func<IViewModel, Fragment>> _fragmentFactory;
        /// <summary>
        /// Live presentations keyed by Guid; entries are added before the activity starts and
        /// removed when the dialog is dismissed.
        /// </summary>
        private readonly Dictionary<Guid, ActivityPresentation> _presentations;
        /// <summary>
        /// Layout resource and activity type registered for each view model type; a later
        /// registration for the same type replaces the earlier one.
        /// </summary>
        private readonly Dictionary<Type, ResourceIdAndViewType> _viewmodelTypeToLayout;

        protected ICoreApp CoreApp { get; }

        /// <summary>
        /// Immutable pair of a layout resource id and the view type that hosts it, stored per view
        /// model type.
        /// </summary>
        private class ResourceIdAndViewType
        {
            internal int ResourceId { get; }
            internal Type ViewType { get; }

            internal ResourceIdAndViewType(int resourceId, Type viewType)
            {
                ResourceId = resourceId;
                ViewType = viewType;
            }
        }

        public AndroidPresenter(ICoreApp coreApp, IAppLog appLog)
            : base(appLog)
        {
            CoreApp = coreApp;
            _viewmodelTypeToLayout = new Dictionary<Type, ResourceIdAndViewType>();
            _presentations = new Dictionary<Guid, ActivityPresentation>();
            _fragmentFactory = new Dictionary<Type, Func<IViewModel, Fragment>>();
        }

        /// <summary>
        /// Provide a concrete implementation to bind a IViewModel to a specific ViewHolder
        /// </summary>
        public BindingViewHolderProviderDelegate BindingViewHolderProvider { private get; set; }

        /// <summary>
        /// Provide a concrete implementation to bind a IViewModel to a specific View layout
        /// </summary>
        public LayoutProviderDelegate LayoutProvider { private get; set; }

        /// <summary>
        /// Provide a concrete implementation to bind a IViewModel item to a specific List Item layout
        /// </summary>
        public ListItemLayoutProviderDelegate ListItemLayoutProvider { private get; set; }

        /// <summary>
        /// Provide a concrete implementation to bind a IViewModel to a specific ViewType
        /// </summary>
        public ViewTypeLayoutProviderDelegate ViewTypeLayoutProvider { private get; set; }

        public int ToolBarResourceId { get; set; }

        /// <summary>
        /// Lets the base presenter resolve the view type first; only when that yields null is
        /// ViewTypeLayoutProvider asked, and with no provider the result stays null.
        /// </summary>
        protected override Type GetViewType<TViewModel>(TViewModel viewModel)
        {
            var type = base.GetViewType(viewModel);

            if (type == null)
            {
                if (ViewTypeLayoutProvider == null)
                {
                    return null;
                }

                // The generic TViewModel cannot be cast straight to INotifyPropertyChanged, so the
                // cast goes through object; it throws if the model does not implement that
                // interface.
                type = ViewTypeLayoutProvider.Invoke((INotifyPropertyChanged)(object)viewModel);
            }

            return type;
        }

        /// <summary>
        /// Returns 0 when no ListItemLayoutProvider is set or it returns 0, so callers must treat 0
        /// as "no layout".
        /// </summary>
        public int GetListItemResource(INotifyPropertyChanged viewModel, object item)
        {
            return ListItemLayoutProvider?.Invoke(viewModel, item) ?? 0;
        }

        /// <summary>
        /// Returns -1 at once when there is no top activity or more than three buttons. Otherwise
        /// the task completes only once the user picks a button or cancels. Button indexes map to
        /// results in order: 0 is positive, 1 is negative and 2 is neutral. For example, passing
        /// "Yes", "No" gives 0 for Yes and 1 for No, and a back-press cancel gives -1.
        /// </summary>
        public override Task<int> OnShowMessageAsync(string message, string header, IUITestAutomationId testAutomationId, params string[] buttonNames)
        {
            if (TopPresentation?.GetActivity() == null)
            {
                return Task.FromResult(-1);
            }

            if (buttonNames.Length > 3)
            {
                return Task.FromResult(-1);
            }

            var activity = TopPresentation?.GetActivity();

            // The dialog's horizontal padding in pixels; it pads the custom title here and is also
            // handed to the show listener that arranges the buttons.
            var density = (int)activity.Resources.GetDimension(Resource.Dimension.abc_dialog_padding_material);

            var alertDlgTitle = new TextView(activity)
            {
                Text = header,
                TestAutomationId = testAutomationId?.Name
            };
            alertDlgTitle.SetTypeface(null, TypefaceStyle.Bold);
            alertDlgTitle.SetTextColor(Android.Graphics.Color.Black);
            alertDlgTitle.SetTextSize(ComplexUnitType.Px, activity.Resources.GetDimension(Resource.Dimension.abc_text_size_title_material));
            alertDlgTitle.SetPadding(density, (int)activity.Resources.GetDimension(Resource.Dimension.abc_dialog_padding_top_material), density, 0);

            TaskCompletionSource<int> tcs = new TaskCompletionSource<int>();

            var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(activity)
                .SetCustomTitle(alertDlgTitle)
                .SetMessage(message)
                .SetOnCancelListener(new DialogOnCancelListener(() =>
                {
                    // TrySetResult ignores any later call, so only the first outcome, whether a
                    // button or a cancel, completes the task.
                    tcs.TrySetResult(-1);
                }));

            if (buttonNames.Length > 0)
            {
                builder.SetPositiveButton(buttonNames[0], (object sender, DialogClickEventArgs args) =>
                {
                    tcs.TrySetResult(0);
                });
            }
            if (buttonNames.Length > 1)
            {
                builder.SetNegativeButton(buttonNames[1], (object sender, DialogClickEventArgs args) =>
                {
                    tcs.TrySetResult(1);
                });
            }
            if (buttonNames.Length > 2)
            {
                builder.SetNeutralButton(buttonNames[2], (object sender, DialogClickEventArgs args) =>
                {
                    tcs.TrySetResult(2);
                });
            }

            AlertDialog alertDialog = builder.Create();
            // The listener is attached before Show so it runs when the dialog first appears.
            alertDialog.SetOnShowListener(new ButtonArrangementAlertDialogShowListener(alertDialog, activity, density));
            alertDialog.Show();

            return tcs.Task;
        }

        /// <summary>
        /// Registers a specific layout and view type; TView is used only for its Type, and the
        /// later lookup also matches subclasses of TViewModel.
        /// </summary>
        public void AddModelToViewAssociation<TViewModel, TView>(int ressourceId) where TViewModel : IViewModel where TView : IPlatformView
        {
            _viewmodelTypeToLayout[typeof(TViewModel)] = new ResourceIdAndViewType(ressourceId, typeof(TView));
        }

        /// <summary>
        /// Same as AddModelToViewAssociation, but the hosting activity defaults to
        /// GenericViewModelActivity unless overrideViewType is given.
        /// </summary>
        public void AddModelToGenericViewAssociation<T>(int ressourceId, Type overrideViewType = null)
            where T : IViewModel
        {
            int resourceIdCopy = ressourceId;
            _viewmodelTypeToLayout[typeof(T)] = new ResourceIdAndViewType(resourceIdCopy, overrideViewType ?? typeof(GenericViewModelActivity));
        }

        public RecyclerView.ViewHolder CreateBindingViewHolder(ViewGroup parent, int viewType)
        {
            return BindingViewHolderProvider?.Invoke(parent, viewType);
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown Guid; CheckPresentationGuid tests first
        /// without throwing.
        /// </summary>
        public ActivityPresentation GetPresentationFromGuid(Guid guid)
        {
            return _presentations[guid];
        }

        public bool CheckPresentationGuid(Guid guid)
        {
            return _presentations != null && _presentations.ContainsKey(guid);
        }

        /// <summary>
        /// Dismisses the platform view first, then, for activity presentations, waits for the
        /// presentation that becomes visible and makes its activity the app Context.
        /// </summary>
        protected override async Task OnDismissDialogAsync(IPresentation presentation)
        {
            await presentation.PlatformView.DismissView(false);

            if (presentation is ActivityPresentation activityPresentation)
            {
                // After the dismissed dialog is popped, the top element of the stack is taken as
                // the one now beneath it; with an empty stack the main presentation is used.
                int belowPresentationPosition = DialogPresentationStack.Count > 0 ? 0 : -1;
                if (belowPresentationPosition >= 0)
                {
                    // ElementAt(0) on the stack is its top, the dialog that is now uppermost.
                    await ((ActivityPresentation)DialogPresentationStack.ElementAt(belowPresentationPosition)).WaitForDismiss();

                    if (CoreApp.Current is IAndroidApp app)
                    {
                        app.Context = DialogPresentationStack.ElementAt(belowPresentationPosition).GetActivity();
                    }
                }
                else
                {
                    await ((ActivityPresentation)MainPresentation).WaitForDismiss();
                    if (CoreApp.Current is IAndroidApp app)
                    {
                        app.Context = MainPresentation.GetActivity();
                    }
                }

                // Removed only after the Context switch, so a lookup by this Guid keeps working
                // while the dismissal is awaited.
                _presentations.Remove(activityPresentation.Guid);
            }
        }

        /// <summary>
        /// Dismisses dialogs from the top down and stops at the first one that refuses, returning
        /// false with the rest still open. Each successful DismissDialogAsync must remove the
        /// peeked entry, or the loop would not end. When every dialog is gone, the app Context goes
        /// back to the main activity.
        /// </summary>
        protected override async Task<bool> OnDismissAllDialogsAsync()
        {
            while (DialogPresentationStack.Count > 0)
            {
                var presentationToDismiss = DialogPresentationStack.Peek();
                if (!await DismissDialogAsync(presentationToDismiss.ViewModel))
                {
                    return false;
                }
            }

            if (MainPresentation != null)
            {
                if (CoreApp.Current is IAndroidApp app)
                {
                    app.Context = MainPresentation.GetActivity();
                }
            }

            return true;
        }

        /// <summary>
        /// Resolves a missing view type from the registrations, which throws if none match, then
        /// starts the activity from the app's current Context.
        /// </summary>
        protected override async Task<IPresentation> OnPresentMainViewAsync(IViewModel viewModel, Type viewType)
        {
            if (viewType == null)
            {
                viewType = GetGenericActivityType(viewModel);
            }

            var presentation = new ActivityPresentation(viewModel, new TaskCompletionSource<IPlatformView>());
            // Stored before StartActivity so the new activity can find it by the Guid extra as
            // soon as it is created.
            _presentations.Add(presentation.Guid, presentation);

            var activity = (CoreApp.Current as IAndroidApp)?.Context;
            var intent = new Intent(activity, viewType);
            // NewTask allows starting from a non-activity Context, and ClearTop drops activities
            // above an existing instance of the target, so the main view replaces the back stack.
            intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);
            intent.PutExtra(GuidIntentKey, presentation.Guid.ToString());
            activity.StartActivity(intent);

            // Returns only after WaitForPresentation completes, not when StartActivity returns.
            await presentation.WaitForPresentation();

            return presentation;
        }

        /// <summary>
        /// Starts the dialog activity on top of the current top presentation, which also becomes
        /// the app Context. A shared-element transition is used only when a
        /// TransitionSharedElementAnimation option is present.
        /// </summary>
        protected override async Task<IPresentation> OnPresentDialogAsync(IViewModel viewModel, Type viewType, IPresentationConfig presentationConfig = null)
        {
            if (viewType == null)
            {
                viewType = GetGenericActivityType(viewModel);
            }

            var activity = TopPresentation?.GetActivity();

            if (CoreApp.Current is IAndroidApp app)
            {
                app.Context = activity;
            }

            var presentation = new ActivityPresentation(viewModel, new TaskCompletionSource<IPlatformView>());
            _presentations.Add(presentation.Guid, presentation);

            var intent = new Intent(activity, viewType);
            intent.PutExtra(GuidIntentKey, presentation.Guid.ToString());

            var option = presentationConfig?.Options?.FirstOrDefault(d => d.OptionType == OptionType.TransitionSharedElementAnimation);
            if (option != null)
            {
                // The source view and transition name come from their own options; if one is
                // missing, null is passed to MakeSceneTransitionAnimation.
                var sharedElementSourceView = (View)presentationConfig.Options.FirstOrDefault(d => d?.OptionType == OptionType.TransitionSharedElementSourceView)?.Value;
                var sharedElementTargetTransition = (string)presentationConfig.Options.FirstOrDefault(d => d.OptionType == OptionType.TransitionSharedElementTransition)?.Value;
                var optionsCompat = ActivityOptionsCompat.MakeSceneTransitionAnimation(activity, sharedElementSourceView, sharedElementTargetTransition);
                activity.StartActivity(intent, optionsCompat.ToBundle());
            }
            else
            {
                activity.StartActivity(intent);
            }

            await presentation.WaitForPresentation();

            return presentation;
        }

        /// <summary>
        /// Looks up the registered layout first, then LayoutProvider; 0 means no layout, including
        /// for a null view model.
        /// </summary>
        public int GetActivityLayout(IViewModel viewModel)
        {
            if (viewModel == null)
            {
                return 0;
            }

            if (TryGetLayout(viewModel, out ResourceIdAndViewType resourceIdAndViewType))
            {
                return resourceIdAndViewType.ResourceId;
            }

            return LayoutProvider?.Invoke(viewModel) ?? 0;
        }

        /// <summary>
        /// Consults only explicit registrations; unlike GetActivityLayout it has no provider
        /// fallback.
        /// </summary>
        internal Type GetActivityType(IViewModel viewModel)
        {
            if (viewModel == null)
            {
                return null;
            }

            if (TryGetLayout(viewModel, out ResourceIdAndViewType resourceIdAndViewType))
            {
                return resourceIdAndViewType.ViewType;
            }

            return null;
        }

        /// <summary>
        /// Throws ArgumentNullException for a null factory; registering the same TViewModel again
        /// replaces the previous factory.
        /// </summary>
        public void AddModelToFragmentFactoryAssociation<TViewModel, TView>(Func<TViewModel, Fragment> factoryMethod)
            where TViewModel : IViewModel
            where TView : Fragment
        {
            if (factoryMethod == null)
            {
                throw new ArgumentNullException(nameof(factoryMethod));
            }

            _fragmentFactory[typeof(TViewModel)] = (IViewModel viewModel) => factoryMethod((TViewModel)viewModel);
        }

        public bool ContainsViewModelToFragmentFactoryAssociation(IViewModel viewModel)
        {
            Func<IViewModel, Fragment> factory;
            return TryGetFragmentFactory(viewModel, out factory);
        }

        /// <summary>
        /// Uses the same exact-then-nearest-base lookup as
        /// ContainsViewModelToFragmentFactoryAssociation, and throws when neither matches.
        /// </summary>
        public Fragment CreateFragment(IViewModel viewModel)
        {
            Func<IViewModel, Fragment> factory;
            if (TryGetFragmentFactory(viewModel, out factory))
            {
                return factory(viewModel);
            }

            throw new Exception($"FragmentType for {viewModel.GetType()} not defined");
        }

        /// <summary>
        /// Tries an exact type match first, then scans every entry whose key the view model type
        /// can be assigned to.
        /// </summary>
        private bool TryGetFragmentFactory(
            IViewModel viewModel,
            out Func<IViewModel, Fragment> factory)
        {
            var viewModelType = viewModel.GetType();
            if (_fragmentFactory.TryGetValue(viewModelType, out var fragmentFactoryByViewModelType))
            {
                factory = fragmentFactoryByViewModelType;
                return true;
            }

            // If we didn't find the type, look for the closest, i.e. in case of inheritance
            var item = default(KeyValuePair<Type, Func<IViewModel, Fragment>>);
            bool keyFound = false;
            foreach (var keyValuePair in _fragmentFactory)
            {
                if (keyValuePair.Key.IsAssignableFrom(viewModelType))
                {
                    // Check if closer to target than previous
                    if (!keyFound || !keyValuePair.Key.IsAssignableFrom(item.Key))
                    {
                        item = keyValuePair;
                        keyFound = true;
                    }
                }
            }

            factory = item.Value;

            return keyFound;
        }

        /// <summary>
        /// Same nearest-type rule as TryGetFragmentFactory, applied to layout registrations; the
        /// out value is null when nothing matches.
        /// </summary>
        private bool TryGetLayout(IViewModel viewModel, out ResourceIdAndViewType resourceIdAndViewType)
        {
            var viewModelType = viewModel.GetType();
            if (_viewmodelTypeToLayout.TryGetValue(viewModelType, out var layout))
            {
                resourceIdAndViewType = layout;
                return true;
            }

            // If we didn't find the type, look for the closest, i.e. in case of inheritance
            var item = default(KeyValuePair<Type, ResourceIdAndViewType>);
            bool keyFound = false;
            foreach (var keyValuePair in _viewmodelTypeToLayout)
            {
                if (keyValuePair.Key.IsAssignableFrom(viewModelType))
                {
                    // Check if closer to target than previous
                    if (!keyFound || !keyValuePair.Key.IsAssignableFrom(item.Key))
                    {
                        item = keyValuePair;
                        keyFound = true;
                    }
                }
            }

            resourceIdAndViewType = item.Value;

            return keyFound;
        }

        /// <summary>
        /// Needs both a nonzero layout and a registered view type, so a layout coming only from
        /// LayoutProvider is not enough to pick an activity.
        /// </summary>
        private Type GetGenericActivityType(IViewModel viewModel)
        {
            var layout = GetActivityLayout(viewModel);

            var viewType = GetActivityType(viewModel);

            if (layout == 0 || viewType == null)
            {
                throw new Exception("No Activity/Layout associated to " + viewModel.GetType().Name);
            }

            return viewType;
        }

        /// <summary>
        /// Adapts a managed Action to the Java dismiss-listener interface; a null action is
        /// ignored.
        /// </summary>
        private class DialogOnDismissListener : Java.Lang.Object, IDialogInterfaceOnDismissListener
        {
            private readonly System.Action _action;

            public DialogOnDismissListener(System.Action action)
            {
                _action = action;
            }

            public void OnDismiss(IDialogInterface dialog)
            {
                _action?.Invoke();
            }
        }

        /// <summary>
        /// Adapts a managed Action to the Java cancel-listener interface; OnShowMessageAsync uses
        /// it to turn a cancel into -1.
        /// </summary>
        private class DialogOnCancelListener : Java.Lang.Object, IDialogInterfaceOnCancelListener
        {
            private readonly System.Action _action;

            public DialogOnCancelListener(System.Action action)
            {
                _action = action;
            }

            public void OnCancel(IDialogInterface dialog)
            {
                _action?.Invoke();
            }
        }
    }
}
