/*
 * View model choices with implicit values from zero, so reordering members changes their numbers.
 */
namespace Ralranor.App.Common.Models
{
    public enum EnumStartingViewModel
    {
        EnquiryViewModel,
        StationMonitorViewModel,
        WalletViewModel,
        RelationalTicketShopViewModel,
        MyAppViewModel,
        CheckInCheckOutViewModel
    }
}
