/*
 * Holds a settable delegate that produces raw content bytes on request.
 */
namespace Ralranor.App.Module.Ticketing.ProductService
{
    using System;

    public class ProductPresentationContentProvider
    {
        public Func<byte[]> ProvideContents { get; set; }
    }
}
