/*
 * Lists the six view models that can be selected as the one to start on.
 */
namespace Ralranor.App.Dordalio.Models
{
    public enum SelectableStartingViewModel
    {
        EnquiryViewModel,
        StationMonitorViewModel,
        WalletViewModel,
        RelationalTicketShopViewModel,
        MyDordalioViewModel,
        CheckInCheckOutViewModel,
    }
}
