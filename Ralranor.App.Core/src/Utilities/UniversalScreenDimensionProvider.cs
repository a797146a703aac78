/*
 * Supplies a fixed screen width and height set at construction; the values are not checked and
 * never change afterwards.
 */
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.Utilities
{
    public class UniversalScreenDimensionProvider : IScreenDimensionProvider
    {
        public UniversalScreenDimensionProvider(int width, int height)
        {
            Width = width;
            Height = height;
        }
        
        public int Width { get; }
        public int Height { get; }
    }
}
