/*
 * Represents one selectable option that shows a title and a current value, with an optional extra
 * image. Executing SelectCommand awaits the supplied selection task and stores its result as
 * Value, which goes through the base Set so bound views can update.
 */
using System;
using System.Threading.Tasks;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Module.Ticketing;

namespace Ralranor.App.Common.Enquiry.Models
{
    public class RequestParamsSelectionModel : MonitoredObject
    {
        public ICommand SelectCommand { get; }
        public IImage AdditionalImage { get; }

        public RequestParamsSelectionModel(string title, Func<Task<string>> selectItemTask, IImage image = null)
        {
            Title = title;
            AdditionalImage = image;
            SelectCommand = new AsyncCommand(async () =>
            {
                var result = await selectItemTask();
                // A null result leaves the previous Value in place, so a dismissed selection does
                // not clear it.
                if(result != null)
                    Value = result;
            });
        }

        public string Title { get; }
        public string Value
        {
            get => Get<string>();
            set => Set(value);
        }

        public IColor AdditionalImageColor => CommonColor.RequestParamsSelectionAlertActionIndicator;
    }
}
