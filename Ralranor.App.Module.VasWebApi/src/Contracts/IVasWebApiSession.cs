using System;
using System.Threading.Tasks;
using Ralranor.App.Module.VasWebApi.Models.Account;

namespace Ralranor.App.Module.VasWebApi.Contracts
{
    /// <summary>
    /// Holds login state for the web-service client: credentials, the data returned by login, and
    /// which server environment requests go to.
    /// </summary>
    public interface IVasWebApiSession
    {
        Credentials Credentials { get; set; }
        bool DoubleOptInComplete { get; }
        LoginData LoginData { get; set; }
        TargetSystem TargetSystem { get; set; }
        /// <summary>
        /// Clears the session state; exactly which members it resets is left to the implementation.
        /// </summary>
        void ResetSession();

        /// <summary>
        /// Async callback the session owner can run when a login is refused; null when nothing is
        /// registered.
        /// </summary>
        Func<Task> LoginUnauthorizedAction { get; set; }
    }

    /// <summary>
    /// Numbers are fixed per environment; keep them stable wherever the value is stored or
    /// compared.
    /// </summary>
    public enum TargetSystem
    {
        Dev = 0,
        DevLocalMachine = 1,
        Test = 2,
        Prod = 3,
        SimulationLocal = 4, SimulationCloud = 5,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        DevelopStage = Dev, Integration = Dev, UserAcceptanceTest = Test, Testing = Test, Production = Prod, Local = DevLocalMachine, Ralranor = DevLocalMachine, SeaSystem = 100, Switzerland, Unknown,
        // The system the shared app (007 CommonInitialization) targets: the production servers.
        DorbeFen = Prod,
        // The shop system whose tickets open their barcode full screen (007 TicketItemModel).
        TicketShop = Prod,
        // Name the Google Pay app provider (024) uses for the production backend; alias of it.
        Live = Prod,
        // Background systems a ticket is bought in (008: the wallet blocks screenshots of Hafas
        // tickets, the barcode screen of Mail tickets); systems of their own, after the others.
        Hafas = 110, Mail,
        // Name the enquiry's subscription job (010) falls back to: the ticket-shop web API's
        // production system, as DorbeFen.
        Vas = Prod
    }
}
