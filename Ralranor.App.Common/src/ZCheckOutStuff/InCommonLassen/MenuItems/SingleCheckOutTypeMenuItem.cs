/*
 * A styled menu button that carries one SingleCheckOutTypeModel, which CheckOutOverviewViewModel's
 * SelectItemCommand reads back when the item is chosen.
 */
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Common.ZCheckOutStuff.InCommonLassen.MenuItems
{
    public class SingleCheckOutTypeMenuItem : StyledButtonMenuItem
    {
        public SingleCheckOutTypeMenuItem(ICoreApp coreApp, SingleCheckOutTypeModel model, ButtonColorsModel colors = null) : base(coreApp, colors)
        {
            // The automation id is the enum member's name, so each checkout type's button gets a
            // distinct id unless two items share a type.
            TestAutomationId = model.Type.ToString();
            CheckOutTypeModel = model;
        }

        public SingleCheckOutTypeModel CheckOutTypeModel { get; }
        public IImage Thumbnail { get; set; }
    }
}
