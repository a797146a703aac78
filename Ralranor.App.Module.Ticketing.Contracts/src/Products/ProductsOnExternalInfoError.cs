namespace Ralranor.App.Module.Ticketing.Contracts.Products
{
    /// <summary>
    /// Errors when products are looked up by external information.
    /// </summary>
    public enum ProductsOnExternalInfoError
    {
        /// <summary>
        /// Success
        /// </summary>
        NoError = 0,

        /// <summary>
        /// External service responsed with invalid response (version or content)
        /// </summary>
        InvalidResponse = 1,

        /// <summary>
        /// External service returned invalid version in response
        /// </summary>
        InvalidVersion = 2,

        /// <summary>
        /// Request contents contain no reference to sale/entitlement or further checks not possible because reference not found
        /// </summary>
        ReferenceNotFound = 3
    }
}
