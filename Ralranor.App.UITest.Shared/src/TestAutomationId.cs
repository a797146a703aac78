using Ralranor.App.Core.Contracts;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Ralranor.App.UITest.Shared
{
    public class TestAutomationIdContainer<T>
    {

        /// <summary>
        /// Runs once per closed generic type, before first use, so every static field of T is
        /// filled before a test reads it. Example: field Ok on App.Ids.Main becomes
        /// "App.Ids.Main.Ok".
        /// </summary>
        static TestAutomationIdContainer()
        {
            var name = typeof(T).FullName;
            // GetRuntimeFields includes instance fields too, and SetValue with a null target
            // throws for those, so T should declare only static Id-typed fields.
            foreach (var fi in typeof(T).GetTypeInfo().GetRuntimeFields())
            {
                var accessIdentifier = new UITestAutomation.Id(name + "." + fi.Name);
                fi.SetValue(null, accessIdentifier);
            }
        }

        /// <summary>
        /// Builds the same id form for a property, taking its name from the caller.
        /// </summary>
        protected static UITestAutomation.Id Id([CallerMemberName] string name = "")
        {
            return new UITestAutomation.Id(typeof(T).FullName + "." + name);
        }
    }

    #region Dialog Descriptors

    public abstract class DialogSkipDescriptor : IDialogSkipDescriptor
    {
        public UITestAutomation.Id DialogId { get; set; }

        public abstract UITestAutomation.Id ActionId { get; }
    }

    public class BasicDialogSkipDescriptor : DialogSkipDescriptor
    {
        public UITestAutomation.DialogBoxActionId BasicActionId;

        /// <summary>
        /// The action id comes from whichever typed field the subclass holds.
        /// </summary>
        public override UITestAutomation.Id ActionId => BasicActionId;
    }

    public class ErrorDialogSkipDescriptor : DialogSkipDescriptor
    {
        public UITestAutomation.ErrorDialogActionId ErrorActionId;

        public override UITestAutomation.Id ActionId => ErrorActionId;
    }

    public class ImageDialogSkipDescriptor : DialogSkipDescriptor
    {
        public UITestAutomation.ImageDialogActionId ImageActionId;

        public override UITestAutomation.Id ActionId => ImageActionId;
    }

    #endregion
}
