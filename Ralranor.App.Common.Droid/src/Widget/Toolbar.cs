/*
 * Replaces the platform toolbar content with a custom bar: a padded RelativeLayout holding a left
 * image button, a centred title and two right-hand image buttons. Every constructor builds this
 * view tree at once. CoreApp must be set before Model, because assigning Model resolves the
 * binding manager and the binding factory from CoreApp. Setting Model always binds the title. For
 * each button it binds only the colour, image and command properties that are non-null on the
 * model at that moment, and a button becomes visible only when it has an image. The bindings are
 * released when the view leaves the window.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.DataBinding;
using Ralranor.App.Core.Droid;
using Ralranor.App.Core.Droid.Contracts;
using Ralranor.App.Core.Droid.Widget;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using RelativeLayout = Ralranor.App.Core.Droid.Widget.RelativeLayout;
using TextView = Android.Widget.TextView;
using ImageView = Android.Widget.ImageView;

namespace Ralranor.App.Common.Droid.Widget
{
    public class Toolbar : AndroidX.AppCompat.Widget.Toolbar, ICoreAppView
    {
        /// <summary>
        /// The null-forgiving initialiser only silences the nullable warning; the field is really
        /// null until CoreApp is assigned.
        /// </summary>
        private ICoreApp _coreApp = null!;
        private RelativeLayout? _layout;

        public ICoreApp CoreApp
        {
            get => _coreApp;
            set
            {
                _coreApp = value;
                // _layout is created by every constructor, so any non-null assignment recolours
                // the bar background.
                if (value != null && _layout != null)
                {
                    _layout.BackgroundColor = value.ConvertColorRes(CommonColor.NavigationbarBackground);
                }
            }
        }

        /// <summary>
        /// Created lazily on the first non-null Model assignment, because CoreApp is not available
        /// while the constructors run.
        /// </summary>
        private IBindingManager? _bindingManager;
        private ImageButton? _buttonLeft;
        private ImageButton? _buttonRight;
        private ImageButton? _buttonRightSecond;
        private TextView? _textView;

        /// <summary>
        /// Used by the Android runtime when it wraps an existing Java object. It still builds the
        /// custom view tree.
        /// </summary>
        public Toolbar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            SetupUI();
        }

        public Toolbar(Context context, IAttributeSet? attrs, int defStyle) : base(context, attrs, defStyle)
        {
            SetupUI();
        }

        public Toolbar(Context context, IAttributeSet? attrs) : base(context, attrs)
        {
            SetupUI();
        }

        public Toolbar(Context context) : base(context)
        {
            SetupUI();
        }

        protected override void OnDetachedFromWindow()
        {
            // The manager exists only if a Model was ever assigned, hence the null-conditional
            // call.
            _bindingManager?.UnBind();
            base.OnDetachedFromWindow();
        }

        public NavigationBarModel? Model
        {
            // Reading always gives null; the model is not stored, only bound.
            get => null;
            set
            {
                // A null model is ignored, and any existing bindings stay in place.
                if (value == null)
                {
                    return;
                }
                
                if (_bindingManager == null)
                {
                    _bindingManager = CoreApp.GetService<IBindingManager>();
                }

                var bindings = BindingsForModel(value);
                var bindingArray = CoreApp.GetService<IBindingFactory>().CreateBindings(bindings);
                _bindingManager.AddBindings(value, bindingArray);
            }
        }
        
        /// <summary>
        /// Runs inside the constructors, before CoreApp is set, so the background colour is applied
        /// when CoreApp is assigned.
        /// </summary>
        private void SetupUI()
        {
            // Clearing first makes the custom layout the toolbar's only child.
            this.RemoveAllViews();

            var layout = new RelativeLayout(Context)
            {
                LayoutParameters = new Toolbar.LayoutParams(
                    ViewGroup.LayoutParams.MatchParent, 
                    ViewGroup.LayoutParams.WrapContent
                )
            };
            _layout = layout;
            // SetPadding takes pixels, so this is a 10-pixel inset on every side and is not scaled
            // by screen density.
            layout.SetPadding(10, 10, 10, 10);
            AddView(layout);

            _buttonLeft = new ImageButton(Context) {Id = View.GenerateViewId()};
            _buttonLeft.SupportBackgroundTintList = ColorStateList.ValueOf(new Color(0)); // make transparent
            // Removing the default background leaves only the image visible, with no button frame
            // or pressed shape.
            _buttonLeft.Background = null!;
            _buttonRight = new ImageButton(Context) {Id = View.GenerateViewId()};
            _buttonRight.SupportBackgroundTintList = ColorStateList.ValueOf(new Color(0)); // make transparent
            _buttonRight.Background = null!;
            _buttonRightSecond = new ImageButton(Context) { Id = View.GenerateViewId() };
            _buttonRightSecond.SupportBackgroundTintList = ColorStateList.ValueOf(new Color(0)); // make transparent
            _buttonRightSecond.Background = null!;

            _textView = new TextView(Context)
            {
                Id = GenerateViewId()
            };
            _buttonLeft.SetScaleType(ImageView.ScaleType.FitCenter);
            _buttonRight.SetScaleType(ImageView.ScaleType.FitCenter);
            _buttonRightSecond.SetScaleType(ImageView.ScaleType.FitCenter);

            // Sizes are in pixels: a 35x35 left button, vertically centred against the left edge.
            RelativeLayout.LayoutParams lp = new RelativeLayout.LayoutParams(35, 35);
            lp.AddRule(LayoutRules.CenterVertical);
            lp.AddRule(LayoutRules.AlignParentLeft);
            _buttonLeft.LayoutParameters = lp;
            
            lp = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.WrapContent, RelativeLayout.LayoutParams.WrapContent);
            // The title is centred on the whole layout, not between the buttons, so it stays put
            // whichever buttons are shown.
            lp.AddRule(LayoutRules.CenterInParent);
            _textView.LayoutParameters = lp;

            // The second right button sits to the left of the right button with a 16-pixel gap.
            // This works because _buttonRight already has its generated Id.
            lp = new RelativeLayout.LayoutParams(24, 24)
            {
                MarginEnd = 16
            };
            lp.AddRule(LayoutRules.CenterVertical);
            lp.AddRule(LayoutRules.LeftOf, _buttonRight.Id);
            _buttonRightSecond.LayoutParameters = lp;

            lp = new RelativeLayout.LayoutParams(24, 24);
            lp.AddRule(LayoutRules.CenterVertical);
            lp.AddRule(LayoutRules.AlignParentRight);
            _buttonRight.LayoutParameters = lp;
            
            // RelativeLayout resolves the LeftOf rule by Id rather than by add order, so this
            // order only sets drawing order.
            layout.AddView(_buttonLeft);
            layout.AddView(_textView);
            layout.AddView(_buttonRightSecond);
            layout.AddView(_buttonRight);

            // The left and right buttons are Invisible, so they keep their space. The second right
            // button is Gone, so it takes no space until the model gives it an image.
            _buttonLeft.Visibility = ViewStates.Invisible;
            _buttonRight.Visibility = ViewStates.Invisible;
            _buttonRightSecond.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Builds the binding list from which model properties are non-null when this runs. A
        /// property that is null at this point gets no binding, even if it is set later.
        /// </summary>
        private BindingsCollection BindingsForModel(NavigationBarModel model)
        {
            var collection = new BindingsCollection();
            collection.Add("OneWay:Text:Title", _textView);

            if (model.LeftButtonColor != null)
            {
                collection.Add("OneWay:ForegroundColor:LeftButtonColor", _buttonLeft);
            }

            // A button is made visible only when its image is present; nothing here hides it
            // again.
            if (model.LeftButtonImage != null)
            {
                _buttonLeft.Visibility = ViewStates.Visible;
                collection.Add("OneWay:ImageDrawable:LeftButtonImage", _buttonLeft);
            }

            if (model.LeftButtonCommand != null)
            {
                collection.Add("Command:Click:LeftButtonCommand", _buttonLeft);
            }
            
            if (model.RightButtonColor != null)
            {
                collection.Add("OneWay:ForegroundColor:RightButtonColor", _buttonRight);
            }

            if (model.RightButtonImage != null)
            {
                _buttonRight.Visibility = ViewStates.Visible;
                collection.Add("OneWay:ImageDrawable:RightButtonImage", _buttonRight);
            }
            
            if (model.RightButtonCommand != null)
            {
                collection.Add("Command:Click:RightButtonCommand", _buttonRight);
            }

            if (model.SecondRightButtonColor != null)
            {
                collection.Add("OneWay:ForegroundColor:SecondRightButtonColor", _buttonRightSecond);
            }

            // Showing the second button turns its Gone state into Visible, so it then takes its
            // 24-pixel slot and 16-pixel margin beside the right button.
            if (model.SecondRightButtonImage != null)
            {
                _buttonRightSecond.Visibility = ViewStates.Visible;
                collection.Add("OneWay:ImageDrawable:SecondRightButtonImage", _buttonRightSecond);
            }

            if (model.SecondRightButtonCommand != null)
            {
                collection.Add("Command:Click:SecondRightButtonCommand", _buttonRightSecond);
            }

            return collection;
        }
    }
}
