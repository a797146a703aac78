namespace Ralranor.App.Module.Ticketing.Contracts.Payment
{
    /// <summary>
    /// Returned when creating a payment method; Message in ICreatePayMethodError gives detail.
    /// </summary>
    public enum CreatePayMethodErrors
    {
        /// <summary>
        /// Success
        /// </summary>
        NoError = 0,

        /// <summary>
        /// PSP (Payment Service Provider) declined the transaction
        /// </summary>
        Declined = 1,

        /// <summary>
        /// User cancelled during interactive payment method creation
        /// </summary>
        CancelledByUser = 2,

        /// <summary>
        /// No browser found or browser too old
        /// </summary>
        NoBrowserFound = 3,

        /// <summary>
        /// Type-Data-Inconsistency
        /// </summary>
        TypeDataInconsistency = 4,

        /// <summary>
        /// Missing data
        /// </summary>
        MissingParameters = 5,

        /// <summary>
        /// Illegal type
        /// </summary>
        IllegalType = 6,

        /// <summary>
        /// Exists already
        /// </summary>
        AlreadyExists = 7,

        /// <summary>
        /// Unknown/unspecific error
        /// </summary>
        Unknown = 8,        

        /// <summary>
        /// Birth date is out of approval range
        /// </summary>
        BirthdayApprovalRangeError = 9,

        /// <summary>
        /// No payment method(PayMethod) preferences defined. No pay method (PayMethod) available for purchase.
        /// </summary>
        PaymentMethodMissing = 10,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        CreatePayMethodErrorUnknownError = Unknown,

        /// <summary>
        /// The server keeps one ticket credit (brain) account a user; a second one is refused.
        /// </summary>
        MaximumOfOneBrainAccountReached = 11
    }
}
