using System.Collections.Concurrent;
using Android.Content;
using Android.Graphics.Drawables;
using AndroidX.Core.Content;

namespace Ralranor.App.Core.Droid.Utilities
{
    /// <summary>
    /// Gives the app's drawable resources by name, each loaded once and tagged, so that views showing
    /// them leave them alone when they recycle their bitmaps.
    /// </summary>
    public class DrawableProvider
    {
        private readonly ConcurrentDictionary<string, Drawable> _drawables = new ConcurrentDictionary<string, Drawable>();

        /// <summary>
        /// Null when the app has no drawable of that name.
        /// </summary>
        public Drawable GetDrawable(string name, Context context)
        {
            if (string.IsNullOrEmpty(name) || context == null)
            {
                return null;
            }

            if (_drawables.TryGetValue(name, out var drawable))
            {
                return drawable;
            }

            var resourceId = context.Resources.GetIdentifier(name, "drawable", context.PackageName);
            if (resourceId == 0)
            {
                return null;
            }

            return _drawables.GetOrAdd(name, new TaggedDrawable(ContextCompat.GetDrawable(context, resourceId), name));
        }
    }

    /// <summary>
    /// A drawable resource shared by the views that show it, tagged with its name.
    /// </summary>
    public class TaggedDrawable : DrawableWrapper
    {
        public TaggedDrawable(Drawable drawable, string tag) : base(drawable)
        {
            Tag = tag;
        }

        public string Tag { get; }
    }
}
