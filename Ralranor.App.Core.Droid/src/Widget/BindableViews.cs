/*
 * Subclasses Android widgets so that values a binding sets by property name arrive as plain .NET
 * properties: colours as ARGB ints, an image as a drawable, and a list adapter. Each colour setter
 * turns the int into a Color and hands it to the framework. The background-colour classes keep the
 * last value in a field, because they replace the view's drawable and do not read it back. Each
 * class repeats the framework constructors, so layout inflation and the runtime can create it as
 * they would the base widget.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Droid.Contracts;

namespace Ralranor.App.Core.Droid.Widget
{
    /// <summary>
    /// Text view whose text colour is a plain colour value, so a binding or the code can set it as
    /// a property.
    /// </summary>
    public class TextView : Android.Widget.TextView
    {
        /// <summary>
        /// The runtime calls this JNI-handle constructor when it wraps a Java instance in a managed
        /// peer, so it has to stay even though app code never calls it.
        /// </summary>
        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public TextView(Context context) : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        /// <summary>
        /// The getter returns CurrentTextColor, the colour in effect for the view's current state.
        /// The setter reads the int as ARGB: for example, 0xFF0000FF is opaque blue, while
        /// 0x000000FF has alpha 0 and is fully transparent.
        /// </summary>
        public int TextColor
        {
            get => CurrentTextColor;
            // Setting one colour replaces any colour state list from XML, so pressed or disabled
            // text colours no longer apply after a binding sets this.
            set => SetTextColor(new Color(value));
        }
    }

    /// <summary>
    /// Button whose text colour is a plain colour value, as on <see cref="TextView"/>.
    /// </summary>
    public class Button : Android.Widget.Button
    {
        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Button(Context context) : base(context)
        {
        }

        public Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Works the same way as TextView.TextColor: the ARGB int in, CurrentTextColor out.
        /// </summary>
        public int TextColor
        {
            get => CurrentTextColor;
            set => SetTextColor(new Color(value));
        }
    }

    /// <summary>
    /// Image view whose drawable is a property, so a binding ("OneWay:ImageDrawable:…") sets the
    /// image it shows.
    /// </summary>
    public class ImageView : Android.Widget.ImageView
    {
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ImageView(Context context) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// The getter returns the drawable now shown. SetImageDrawable(null) clears the image, so
        /// binding a null value empties the view.
        /// </summary>
        public Android.Graphics.Drawables.Drawable ImageDrawable
        {
            get => Drawable;
            set => SetImageDrawable(value);
        }
    }

    /// <summary>
    /// A plain view (a divider or indicator strip) whose background is a colour value.
    /// </summary>
    public class SimpleView : View
    {
        /// <summary>
        /// Starts at 0 and only this setter changes it. A background set by other code or by XML is
        /// not reflected in BindingColor reads.
        /// </summary>
        private int _backgroundColor;

        protected SimpleView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public SimpleView(Context context) : base(context)
        {
        }

        public SimpleView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int BackgroundColor
        {
            get => _backgroundColor;
            set
            {
                _backgroundColor = value;
                // Every set creates a new ColorDrawable, which replaces any shape or ripple
                // background from the layout.
                Background = new Android.Graphics.Drawables.ColorDrawable(new Color(value));
            }
        }
    }

    /// <summary>
    /// Constraint layout whose background is a colour value.
    /// </summary>
    public class ConstraintLayout : AndroidX.ConstraintLayout.Widget.ConstraintLayout
    {
        /// <summary>
        /// This is the last value given to BackgroundColor, 0 until set, and is not read back from
        /// Background.
        /// </summary>
        private int _backgroundColor;

        protected ConstraintLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ConstraintLayout(Context context) : base(context)
        {
        }

        public ConstraintLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ConstraintLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public ConstraintLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        public int BackgroundColor
        {
            get => _backgroundColor;
            set
            {
                _backgroundColor = value;
                // Replaces the layout's background drawable with a new solid ColorDrawable on
                // every set.
                Background = new Android.Graphics.Drawables.ColorDrawable(new Color(value));
            }
        }
    }

    /// <summary>
    /// Relative layout whose background is a colour value.
    /// </summary>
    public class RelativeLayout : Android.Widget.RelativeLayout
    {
        /// <summary>
        /// Holds the last BackgroundColor value, 0 until first set, independent of what Background
        /// currently holds.
        /// </summary>
        private int _backgroundColor;

        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public RelativeLayout(Context context) : base(context)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        public int BackgroundColor
        {
            get => _backgroundColor;
            set
            {
                _backgroundColor = value;
                // Any drawable background from XML is lost once this runs.
                Background = new Android.Graphics.Drawables.ColorDrawable(new Color(value));
            }
        }
    }

    /// <summary>
    /// Recycler view with its adapter as a property, which a "DataSource:Adapter:…" binding sets
    /// to the adapter the app's list adapter factory makes for the bound data source.
    /// </summary>
    public class RecyclerView : AndroidX.RecyclerView.Widget.RecyclerView, ICoreAppView
    {
        public RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public RecyclerView(Context context) : base(context)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        /// <summary>
        /// Comes from ICoreAppView. Nothing in this class reads it.
        /// </summary>
        public ICoreApp CoreApp { get; set; }

        /// <summary>
        /// Adapter here is the nested RecyclerView.Adapter type. The setter swaps the adapter
        /// through SetAdapter, and setting null detaches the list from any adapter.
        /// </summary>
        public Adapter Adapter
        {
            get => GetAdapter();
            set => SetAdapter(value);
        }
    }

    /// <summary>
    /// Drop-down list whose adapter a "DataSource:Adapter:…" binding sets.
    /// </summary>
    public class Spinner : Android.Widget.Spinner
    {
        /// <summary>
        /// Adds no members. The DataSource binding sets the Adapter property this inherits from the
        /// framework spinner.
        /// </summary>
        protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Spinner(Context context) : base(context)
        {
        }

        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// Adds no members. The full set of framework constructors lets layout XML inflate it with any
    /// style arguments.
    /// </summary>
    public class Switch : Android.Widget.Switch
    {
        protected Switch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Switch(Context context) : base(context)
        {
        }

        public Switch(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Switch(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public Switch(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }
    }

    /// <summary>
    /// Builds on AppCompat's radio button rather than the framework one, so AppCompat styling
    /// applies.
    /// </summary>
    public class RadioButton : AndroidX.AppCompat.Widget.AppCompatRadioButton
    {
        protected RadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public RadioButton(Context context) : base(context)
        {
        }

        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RadioButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }
    }
}
