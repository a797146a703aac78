using Android.Graphics;

namespace Ralranor.App.Core.Droid.Utilities
{
    public static class CanvasExtensions
    {
        /// <summary>
        /// Draws a rectangle whose corners, clockwise from the top left, are each rounded or square.
        /// </summary>
        public static void DrawRoundRect(this Canvas canvas, RectF rect, float rx, float ry,
            bool topLeft, bool topRight, bool bottomRight, bool bottomLeft, Paint paint)
        {
            var radii = new[]
            {
                topLeft ? rx : 0, topLeft ? ry : 0,
                topRight ? rx : 0, topRight ? ry : 0,
                bottomRight ? rx : 0, bottomRight ? ry : 0,
                bottomLeft ? rx : 0, bottomLeft ? ry : 0,
            };

            var path = new Path();
            path.AddRoundRect(rect, radii, Path.Direction.Cw);
            canvas.DrawPath(path, paint);
        }
    }
}
