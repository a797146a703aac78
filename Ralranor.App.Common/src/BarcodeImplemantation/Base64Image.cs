/*
 * Holds image data as a string, set in the constructor and writable afterwards.
 */
namespace Ralranor.App.Common.BarcodeImplemantation
{
    public class Base64Image
    {
        public Base64Image(string imageData)
        {
            ImageData = imageData;
        }

        public string ImageData { get; set; }
    }
}
