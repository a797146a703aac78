/*
 * Device classes numbered 0 to 20 with gaps at 6 and at 8 to 10, plus UNKNOWN at 99. MDE is 0, the
 * default.
 */
namespace Ralranor.App.Module.VasWebApi.Models.ProductSearchInfo
{
    public enum TravelEnquiryFsvDeviceClasses
    {
        MDE = 0,
        POS = 1,
        WEBSHOP = 2,
        RECORDING_TERMINAL = 3,
        INFO_TERMINAL = 4,
        DRIVERS_DISPLAY = 5,
        ABO = 7,
        SR_14 = 11,
        XML = 12,
        VENDING_MACHINE = 13,
        EBE = 14,
        COOP = 15,
        HYBRID_TICKET_VALIDATOR = 16,
        CICO = 17,
        CUSTOMER_PROTAL = 18,
        GUS = 19,
        APP = 20,
        UNKNOWN = 99
    }
}
