/*
 * Holds one option for a single-choice picker: the wrapped object, its display text and a test
 * automation id, all fixed at construction, plus a settable selection flag. Text and divider
 * colours come from shared theme colours and are virtual, so a subclass may restyle an entry.
 */
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using static Ralranor.App.UITest.Shared.UITestAutomation;
using IPickerSelectable = Ralranor.App.Common.ViewModels.IPickerSelectable;
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.Enquiry.Models {
    /// <summary>
    /// A picker entry wrapping an arbitrary item with its shown text; IsSelected is plain state and
    /// raises no change.
    /// </summary>
    public class SingleRequestParamsSelectionModel : MonitoredObject, IPickerSelectable {

        /// <summary>
        /// Kept as object, so callers must cast it back to the type they passed in.
        /// </summary>
        public object Item { get; }

        public SingleRequestParamsSelectionModel(object item, Id testAutomationId, string visibleText) {
            Item = item;
            VisibleString = visibleText;
            TestAutomationId = testAutomationId;
        }

        public string VisibleString { get; }

        /// <summary>
        /// The base returns the same theme colour for every entry.
        /// </summary>
        public virtual IColor TextColor => CommonColor.SingleRequestParamsAlertActionLabel;

        public virtual IColor DividerColor => CommonColor.SingleRequestParamsAlertActionDivider;
    
        public Id TestAutomationId { get; }

        public bool IsSelected { get; set; }
    }
}
