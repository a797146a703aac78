using System.ComponentModel;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.Api.Core.Contracts;
using Ralranor.TravelEnquiry.Models;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Common.Enquiry.ViewModels;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
    /// <summary>
    /// Detail screen for one connection. Setup must be called before the texts and sections are
    /// read. The via text, via time and via visibility apply only when a via point was given.
    /// </summary>
    public interface IBaseConnectionDetailViewModel : IViewModel, INotifyPropertyChanged, IBackableViewModel
    {
        #region property signatures

        /// <summary>
        /// Gets the text for the start time
        /// </summary>
        /// <value>The start time.</value>
        string StartPointText { get; }

        /// <summary>
        /// Gets the text for the via time
        /// </summary>
        /// <value>The via time.</value>
        string ViaPointText { get; }

        /// <summary>
        /// Gets the text for the destination time
        /// </summary>
        /// <value>The destination time.</value>
        string DestinationPointText { get; }

        /// <summary>
        /// Gets the departure time.
        /// </summary>
        string DepartureTime { get; }

        /// <summary>
        /// Gets the via point time.
        /// </summary>
        string ViaPointTime { get; }

        /// <summary>
        /// Gets the arrival time.
        /// </summary>
        string ArrivalTime { get; }

        /// <summary>
        /// Gets the duration.
        /// </summary>
        string Duration { get; }

        /// <summary>
        /// Gets the open section info command.
        /// </summary>
        /// <value>The open section info command.</value>
        ICommand OpenSectionInfo { get; }

        /// <summary>
        /// Gets the via visibility.
        /// </summary>
        /// <value>The via visibility.</value>
        VisibilityState ViaVisibility { get; }

        /// <summary>
        /// The data source for the connection sections.
        /// </summary>
        /// <value>The sections.</value>
        IDataSource<object> Sections { get; }

        /// <summary>
        /// Gets the date time.
        /// </summary>
        /// <value>The date time.</value>
        string RequestDateTimeString { get; }
        #endregion

        /// <summary>
        /// Setup the specified connectionModel.
        /// </summary>
        /// <param name="connectionModel">Connection model.</param>
        /// <param name="viaPoint">Via point.</param>
        /// <param name="reqParams">Req parameters.</param>
        /// <param name="shouldUseDefaultDataSource">If set to <c>true</c>the default data source is used, otherwise create a custom one.</param>
        void Setup(ConnectionModel connectionModel, TravelPoint viaPoint, RequestParams reqParams, bool shouldUseDefaultDataSource = true);
    }
}
