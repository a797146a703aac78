using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Ralranor.App.Core.Droid.Utilities
{
    /// <summary>
    /// The bindings reach view properties and events only by reflection, so the linker would strip
    /// them; this touches each of them once, which keeps them in the app.
    /// </summary>
    public static class AndroidTypePreserver
    {
        public static object Preserve(object app, Context context)
        {
            var textView = new TextView(context);
            textView.Text = textView.Text;
            textView.Visibility = textView.Visibility;
            textView.Click += OnEvent;
            textView.Click -= OnEvent;

            var button = new Button(context);
            button.Text = button.Text;
            button.Click += OnEvent;
            button.Click -= OnEvent;

            var imageView = new ImageView(context);
            imageView.SetImageDrawable(imageView.Drawable);
            imageView.Visibility = imageView.Visibility;

            var layout = new LinearLayout(context);
            layout.Visibility = layout.Visibility;
            layout.Tag = layout.Tag;

            return new List<object> { app, textView, button, imageView, layout };
        }

        private static void OnEvent(object sender, EventArgs e)
        {
        }
    }
}
