using Android.Content;
using Android.Util;
using ImageView = Ralranor.App.Core.Droid.Widget.ImageView;

namespace Ralranor.App.Norravia.Droid.Utilities
{
    /// <summary>
    /// Image view that is as high as it is wide (the wallet row's barcode).
    /// </summary>
    public class SquareImageView : ImageView
    {
        public SquareImageView(Context context) : base(context)
        {
        }

        public SquareImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, widthMeasureSpec);
        }
    }
}
