/*
 * Extends the single-choice selection option with a toggleable selected state, switch colours and
 * its own divider and text colours. The constructor sets the initial state, and SelectCommand
 * flips IsSelected on each execution, so repeated taps alternate between selected and unselected.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using static Ralranor.App.UITest.Shared.UITestAutomation;

namespace Ralranor.App.Common.Enquiry.Models
{
    public class MultipleChoiceRequestParamsSelectionModel: SingleRequestParamsSelectionModel
    {
        public MultipleChoiceRequestParamsSelectionModel(object item, bool isSelected, Id testAutomationId, string visibleText) : base(item, testAutomationId, visibleText)
        {
            IsSelected = isSelected;
            SelectCommand = new ActionCommand(() => IsSelected = !IsSelected);
        }
        
        public override IColor DividerColor => CommonColor.MultipleChoiceRequestParamsAlertActionDivider;
        public override IColor TextColor => CommonColor.MultipleChoiceRequestParamsAlertActionLabel;

        /// <summary>
        /// A new colour model is created on every read, so each caller gets a separate instance
        /// with the same two colours.
        /// </summary>
        public virtual SwitchColorsModel SwitchColors => new SwitchColorsModel
        {
            SwitchTintOnColor = CommonColor.MultipleChoiceRequestParamsAlertActionSwitchTintOn,
            SwitchTintColor = CommonColor.MultipleChoiceRequestParamsAlertActionSwitchTint,
        };

        public ICommand SelectCommand { get; }
    }
}
