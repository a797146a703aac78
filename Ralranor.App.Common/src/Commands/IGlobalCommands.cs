/*
 * Contract for app-wide commands: changing or recovering a password, support mail, the route map
 * and sending error logs. It also offers helpers that build the support mail system text and send
 * an invoice for an order number and currency code.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using System.Threading.Tasks;

namespace Ralranor.App.Common.Commands
{
    public interface IGlobalCommands
    {
        ICommand ChangePasswordCommand { get; }

        ICommand PasswordForgottenCommand { get; }

        ICommand SupportMailCommand { get; }

        ICommand GetOpenRouteMapCommand(MonitoredObject parent = null);

        Task<string> GetSupportMailSystemText();

        ICommand CreateErrorLogsSendCommand(string mailAddress, MonitoredObject parent = null);

        Task SendInvoice(IViewModel currentViewModel, long orderNumber, string currencyCode);
    }
}
