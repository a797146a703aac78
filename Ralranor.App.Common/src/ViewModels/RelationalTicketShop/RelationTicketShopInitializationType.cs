/*
 * Names two initialization kinds; Standard is 0 and so is the enum's default value.
 */
namespace Ralranor.App.Common.ViewModels.RelationalTicketShop
{
    public enum RelationTicketShopInitializationType
    {
        Standard,

        FromRemainingBundleTickets
    }
}
