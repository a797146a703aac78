namespace Ralranor.App.Module.Ticketing.ProductService
{
    using System.IO;
    using System.Xml.Serialization;

    using Ralranor.App.Module.PurchaseConfiguration;

    /// <summary>
    /// The product presentation provider.
    /// </summary>
    public class ProductPresentationProvider
    {
        /// <summary>
        /// The initialize.
        /// </summary>
        /// <param name="rawData">
        /// The raw data.
        /// </param>
        /// <returns>
        /// The <see cref="ProductPresentation"/>.
        /// </returns>
        public ProductPresentation Initialize(byte[] rawData)
        {
            // Builds a new XmlSerializer on every call, so each call pays the cost of creating
            // one.
            var serializer = new XmlSerializer(typeof(ProductPresentation));
            // The stream only wraps rawData. A null array throws, and content that is not valid
            // XML makes Deserialize throw InvalidOperationException.
            using (var memStream = new MemoryStream(rawData))
            {
                var productPresentation = (ProductPresentation)serializer.Deserialize(memStream);
                return productPresentation;
            }
        }
    }
}
