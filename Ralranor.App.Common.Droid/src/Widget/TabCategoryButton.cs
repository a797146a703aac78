/*
 * Builds a tab-style category button from a TabCategoryButtonModel: a button filling the control,
 * with a thin indicator strip over its bottom edge. The constructor only stores the services and
 * the model. SetupUI must be called next to create the child views and bindings, and IsActive
 * should not be set before that, because ApplyStyle writes to those views. The bindings tie the
 * model's title, active state and action to the button text, this control's IsActive and the
 * button click. They are released when the control leaves the window.
 */
using System;
using Android.Content;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.DataBinding;
using Ralranor.App.Core.Droid;
using Ralranor.App.Core.Droid.Widget;
using ConstraintLayout = AndroidX.ConstraintLayout.Widget.ConstraintLayout;
namespace Ralranor.App.Common.Droid.Widget
{
    public class TabCategoryButton : Core.Droid.Widget.ConstraintLayout
    {
        /// <summary>
        /// These go straight to SetPadding, so they are raw pixels, not dp.
        /// </summary>
        private const int PaddingHorizontal = 13;
        private const int PaddingVertical = 18;

        /// <summary>
        /// Both heights are 2, so switching state changes only the indicator colour and not its
        /// thickness; ApplyStyle converts each with ToDiP.
        /// </summary>
        private const int IndicatorHeightInactive = 2;
        private const int IndicatorHeightActive = 2;
        
        private readonly ICoreApp _coreApp;
        private readonly IBindingManager _bindingManager;
        /// <summary>
        /// When this is null, SetupUI returns early and the child views are never created.
        /// </summary>
        private TabCategoryButtonModel? _buttonModel;

        private SimpleView _indicator;
        private Button _button;

        private bool _isActive = false;

        public TabCategoryButton(ICoreApp coreApp, Context context, TabCategoryButtonModel button) : base(context)
        {
            _coreApp = coreApp;
            _bindingManager = coreApp.GetService<IBindingManager>();
            _buttonModel = button;
        }

        protected override void OnDetachedFromWindow()
        {
            // Drops the model bindings so the detached view no longer receives model updates.
            _bindingManager.UnBind();
            base.OnDetachedFromWindow();
        }

        public void SetupUI()
        {
            // With no model there are no styles or bindings to apply, so _button and _indicator
            // stay unassigned.
            if (_buttonModel == null)
            {
                return;
            }

            // Clearing first lets a repeated call replace the button and indicator instead of
            // adding a second pair.
            this.RemoveAllViews();
            _button = new Button(Context)
            {
                Id = GenerateViewId()
            };

            _button.SetTextAppearance(AndroidExtensions.ConvertFontRes(_coreApp, _buttonModel.Style.Font));
            _button.SetPadding(PaddingHorizontal, PaddingVertical, PaddingHorizontal, PaddingVertical);
            // Constraining all four edges to the parent makes the button fill the control.
            _button.LayoutParameters = new ConstraintLayout.LayoutParams(
                ViewGroup.LayoutParams.MatchParent, 
                ViewGroup.LayoutParams.WrapContent
            )
            {
                StartToStart = ConstraintLayout.LayoutParams.ParentId,
                EndToEnd = ConstraintLayout.LayoutParams.ParentId,
                TopToTop = ConstraintLayout.LayoutParams.ParentId,
                BottomToBottom = ConstraintLayout.LayoutParams.ParentId,
            };

            _indicator = new SimpleView(Context)
            {
                Id = GenerateViewId()
            };

            // The strip is 2dp high and pinned only to the bottom, so it lies over the lower edge
            // of the button rather than below it.
            _indicator.LayoutParameters = new ConstraintLayout.LayoutParams(
                ViewGroup.LayoutParams.MatchParent, 
                2.ToDiP()
            )
            {
                StartToStart = ConstraintLayout.LayoutParams.ParentId,
                EndToEnd = ConstraintLayout.LayoutParams.ParentId,
                BottomToBottom = ConstraintLayout.LayoutParams.ParentId,
            };
            
            AddView(_button);
            AddView(_indicator);
            
            // Clearing the old bindings before adding new ones keeps a repeated SetupUI from
            // binding the same model twice.
            _bindingManager.UnBind();
            // Each key is read as mode, view property and model property. For example,
            // "OneWay:Text:Title" copies the model's Title into the button's Text, and
            // "Command:Click:Action" runs the model's Action on click.
            var bindingsMenuCategoryButton = new BindingsCollection
            {
                { "OneWay:Text:Title", _button },
                { "OneWay:IsActive:IsActive", this },
                { "Command:Click:Action", _button }
            };
            var bindingsCategory = _coreApp.GetService<IBindingFactory>().CreateBindings(bindingsMenuCategoryButton);
            _bindingManager.AddBindings(_buttonModel, bindingsCategory);
        }

        public bool IsActive
        {
            get => _isActive;
            set
            {
                _isActive = value;
                // Every assignment restyles the control, even when the value has not changed, so
                // the binding can drive the look directly.
                ApplyStyle();
            }
        }

        /// <summary>
        /// Picks the active or inactive colour set from the model's Style.Colors for the text, the
        /// background and the indicator. It needs _button, _indicator and _buttonModel to be set.
        /// </summary>
        private void ApplyStyle()
        {
            if (IsActive)
            {
                _button.TextColor = _coreApp.ConvertColorRes(_buttonModel.Style.Colors.ContentColorActive);
                BackgroundColor = (_coreApp.ConvertColorRes(_buttonModel.Style.Colors.BackgroundColorActive));
                _indicator.BackgroundColor = _coreApp.ConvertColorRes(_buttonModel.Style.Colors.BorderColorActive);
                _indicator.LayoutParameters.Height = IndicatorHeightActive.ToDiP();
            }
            else
            {
                _button.TextColor = _coreApp.ConvertColorRes(_buttonModel.Style.Colors.ContentColorInactive);
                BackgroundColor = (_coreApp.ConvertColorRes(_buttonModel.Style.Colors.BackgroundColorInactive));
                _indicator.BackgroundColor = _coreApp.ConvertColorRes(_buttonModel.Style.Colors.BorderColorInactive);
                _indicator.LayoutParameters.Height = IndicatorHeightInactive.ToDiP();
            }
        }
    }
}
