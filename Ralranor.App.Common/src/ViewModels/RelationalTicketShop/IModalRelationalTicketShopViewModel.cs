namespace Ralranor.App.Common.ViewModels.RelationalTicketShop
{
    /// <summary>
    /// The relational ticket shop opened as a dialog rather than as a tab.
    /// </summary>
    public interface IModalRelationalTicketShopViewModel : IRelationalTicketShopViewModel
    {
    }
}
