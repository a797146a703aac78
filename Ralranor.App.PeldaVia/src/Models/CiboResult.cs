namespace Ralranor.App.PeldaVia.Models
{
    /// <summary>
    /// Class that represents the result of a PeldaVia service call.
    /// </summary>
    public abstract class CiboResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CiboResult" /> class.
        /// </summary>
        /// <param name="error"></param>
        public CiboResult(CiboError error)
        {
            Error = error;
        }

        /// <summary>
        /// True if the service call has been executed successfully.
        /// </summary>
        public bool IsSuccessful => Error == null;

        /// <summary>
        /// In case of an error, the actual error details.
        /// </summary>
        public CiboError Error { get; }
    }
}
