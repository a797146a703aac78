/*
 * Builds a label/value list describing a cibo trip for display, from check-in data, the ticket
 * and, for the check-out view, the check-out data. A private constructor fills the shared fields:
 * holder, class, head counts, start stop and a formatted start time. Each public constructor
 * chains to it first and then builds the rows from those fields. The check-in variant shows seven
 * rows. The check-out variant adds the destination stop and an end time, and replaces the start
 * time with the check-out record's check-in time when that time parses.
 */
using Newtonsoft.Json.Linq;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Menus;
using Ralranor.App.PeldaVia.Models;
using Ralranor.App.PeldaVia.Services;
using Ralranor.App.Dordalio.Theme;
using System;
using System.Collections.Generic;
using System.Globalization;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Dordalio.Models.CiboModels
{
    public class CiboTripDataModel : LabelValueListMenuItem
    {
        /// <summary>
        /// Every time this model shows uses this 24-hour hours-and-minutes form, so dates and
        /// seconds are dropped.
        /// </summary>
        private const string TimeFormat = "HH:mm";
        private IAppLog _logger;
        private ITextResource HolderDescription { get; }
        private ITextResource ClassDescription { get; }
        private ITextResource TravellerDescription { get; }
        private ITextResource ChildrenDescription { get; }
        private ITextResource BikesDescription { get; }
        private ITextResource StartStopDescription { get; }
        private ITextResource DestinationStopDescription { get; }
        private ITextResource ValidFromDescription { get; }
        private ITextResource ValidToDescription { get; }
        /// <summary>
        /// Row values are kept as strings so they can go straight into each row's SubTitle; most
        /// fall back to an empty string when check-in data is missing.
        /// </summary>
        private string Holder { get; }
        private string Class { get; }
        private string NumberChildren { get; }
        private string NumberBikes { get; }
        private string NumberAdults { get; }
        private string StartStop { get; }
        private string DestinationStop { get; }
        /// <summary>
        /// ValidFrom is set in the shared setup and may be overwritten by the check-out
        /// constructor; ValidTo is assigned only there, so it stays null in the check-in view.
        /// </summary>
        private string ValidFrom { get; }
        private string ValidTo { get; }

        private IColor DescriptionTextColor => DordalioColor.CiboTripDataModelDescriptionTextColor;
        private IColor ValueTextColor => DordalioColor.CiboTripDataModelValueTextColor;
        private IColor DividerColor => DordalioColor.CiboTripDataModelDividerColor;

        /// <summary>
        /// Shared setup for both public constructors, which always pass true as the last argument;
        /// it must run first because the row lists read the fields it sets.
        /// </summary>
        private CiboTripDataModel(CiboCheckInData checkInData, CiboTicket ciboTicket, bool dummy)
        {
            HolderDescription = DordalioText.CIBO_TRIP_DATA_HOLDER_DESCRIPTION;
            ClassDescription = DordalioText.CIBO_TRIP_DATA_CLASS_DESCRIPTION;
            TravellerDescription = DordalioText.CIBO_TRIP_DATA_TRAVELLER_DESCRIPTION;
            ChildrenDescription = DordalioText.CIBO_TRIP_DATA_CHILDREN_DESCRIPTION;
            BikesDescription = DordalioText.CIBO_TRIP_DATA_BIKES_DESCRIPTION;
            StartStopDescription = DordalioText.CIBO_TRIP_DATA_START_STOP_DESCRIPTION;
            DestinationStopDescription = DordalioText.CIBO_TRIP_DATA_DESTINATION_STOP_DESCRIPTION;
            ValidFromDescription = DordalioText.CIBO_TRIP_DATA_VALID_FROM_DESCRIPTION;
            ValidToDescription = DordalioText.CIBO_TRIP_DATA_VALID_TO_DESCRIPTION;

            BackgroundColor = DordalioColor.CiboTripDataModelBackgroundColor;
            Holder = ciboTicket?.Holder;
            // First class maps to "1", any other class to "2", and no check-in data to an empty
            // string.
            Class = checkInData != null ? (checkInData.FirstClass ? "1" : "2") : "";
            // Counts go through ToString, so a check-in with zero bikes shows "0", while missing
            // check-in data shows nothing.
            NumberAdults = checkInData?.NumberAdults.ToString() ?? "";
            NumberChildren = checkInData?.NumberChildren.ToString() ?? "";
            NumberBikes = checkInData?.NumberBikes.ToString() ?? "";
            StartStop = checkInData?.Stop?.Name ?? "";

            // The offset is added when it is positive and subtracted when it is zero or negative,
            // so its magnitude is always added: a parsed 08:15 with an offset of either +2 h or -2
            // h becomes "10:15".
            TimeSpan utcTimeDifference = BasePeldaViaService.CalculateUtcTimeDifference();
            // Parsing with the invariant culture does not depend on device settings. If the string
            // does not parse, the typed ValidFromDateTime is formatted without any offset shift.
            if (DateTime.TryParse(ciboTicket.ValidFrom, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var resultTimeFrom))
            {
                if (utcTimeDifference.TotalSeconds > 0)
                {
                    ValidFrom = (resultTimeFrom + utcTimeDifference).ToString(TimeFormat);
                }
                else
                {
                    ValidFrom = (resultTimeFrom - utcTimeDifference).ToString(TimeFormat);
                }
            }
            else if (ciboTicket.ValidFromDateTime != null)
            {
                ValidFrom = ((DateTime)ciboTicket.ValidFromDateTime).ToString(TimeFormat);
            }
            else
            {
                // Last resort: the raw string is shown unchanged, or an empty string when it is
                // null.
                ValidFrom = ciboTicket?.ValidFrom ?? "";
            }

            _logger = CoreApp.Resolve<IAppLog>();
        }

        /// <summary>
        /// Check-in view: after the shared setup, lists holder, class, adults, children, bikes,
        /// start stop and start time, in that order.
        /// </summary>
        public CiboTripDataModel(CiboCheckInData checkInData, CiboTicket ciboTicket) : this(checkInData, ciboTicket, true)
        {
            // One colour model is shared by every row, so all rows get the same background, label,
            // value and divider colours.
            var colors = new LabelValueColorsModel
            {
                BackgroundColor = BackgroundColor,
                LabelColor = DescriptionTextColor,
                ValueColor = ValueTextColor,
                DividerColor = DividerColor
            };

            Items = new List<MenuItem>
            {
                new StyledLabelValueMenuItem(colors) { Title = CoreApp.Resolve<IAppContext>().GetResString(HolderDescription), SubTitle = Holder },
                new StyledLabelValueMenuItem(colors) { Title = CoreApp.Resolve<IAppContext>().GetResString(ClassDescription), SubTitle = Class },
                new StyledLabelValueMenuItem(colors) { Title = CoreApp.Resolve<IAppContext>().GetResString(TravellerDescription), SubTitle = NumberAdults },
                new StyledLabelValueMenuItem(colors) { Title = CoreApp.Resolve<IAppContext>().GetResString(ChildrenDescription), SubTitle = NumberChildren },
                new StyledLabelValueMenuItem(colors) { Title = CoreApp.Resolve<IAppContext>().GetResString(BikesDescription), SubTitle = NumberBikes },
                new StyledLabelValueMenuItem(colors) { Title = CoreApp.Resolve<IAppContext>().GetResString(StartStopDescription), SubTitle = StartStop },
                new StyledLabelValueMenuItem(colors) { Title = CoreApp.Resolve<IAppContext>().GetResString(ValidFromDescription), SubTitle = ValidFrom }
            };
            Log.Verbose($"CiboTripDataModel CiboCheckIn: ValidFrom: {ciboTicket.ValidFrom} -> converted to: {ValidFrom}");
        }

        /// <summary>
        /// Check-out view: after the same shared setup, values from the check-out record replace or
        /// add to the ticket-based ones before the nine rows are built.
        /// </summary>
        public CiboTripDataModel(CiboCheckInData checkInData, CiboTicket ciboTicket, CiboCheckOutData checkOutData) : this(checkInData, ciboTicket, true)
        {
            // Null when the check-out record has no destination; the row then has no value.
            DestinationStop = checkOutData.Destination?.Name;

            TimeSpan utcTimeDifference = BasePeldaViaService.CalculateUtcTimeDifference();
            // Overwrites the ticket-derived start time only when the check-in time is present and
            // parses; otherwise the shared setup's value stays. The same offset rule applies.
            if (!string.IsNullOrWhiteSpace(checkOutData.CheckInTime) && DateTime.TryParse(checkOutData.CheckInTime, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var resultTimeFrom))
            {
                if (utcTimeDifference.TotalSeconds > 0)
                {
                    ValidFrom = (resultTimeFrom + utcTimeDifference).ToString(TimeFormat);
                }
                else
                {
                    ValidFrom = (resultTimeFrom - utcTimeDifference).ToString(TimeFormat);
                }
            }
            // The end time has no fallback: if the check-out time is blank or does not parse,
            // ValidTo stays null.
            if (!string.IsNullOrWhiteSpace(checkOutData.CheckOutTime) && DateTime.TryParse(checkOutData.CheckOutTime, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var resultTimeTo))
            {
                if (utcTimeDifference.TotalSeconds > 0)
                {
                    ValidTo = (resultTimeTo + utcTimeDifference).ToString(TimeFormat);
                }
                else
                {
                    ValidTo = (resultTimeTo - utcTimeDifference).ToString(TimeFormat);
                }
            }

            Log.Verbose($"CiboTripDataModel CiboCheckOut: ValidFrom: {ciboTicket.ValidFrom} -> converted to: {ValidFrom} || ValidTo: {ciboTicket.ValidTo} -> converted to: {ValidTo}");

            var colors = new LabelValueColorsModel
            {
                BackgroundColor = BackgroundColor,
                LabelColor = DescriptionTextColor,
                ValueColor = ValueTextColor,
                DividerColor = DividerColor
            };

            // Same rows as the check-in view, with the destination after the start stop and the
            // end time last.
            Items = new List<MenuItem>
            {
                new StyledLabelValueMenuItem(colors) { Title = CoreApp.Resolve<IAppContext>().GetResString(HolderDescription), SubTitle = Holder },
                new StyledLabelValueMenuItem(colors) { Title = CoreApp.Resolve<IAppContext>().GetResString(ClassDescription), SubTitle = Class },
                new StyledLabelValueMenuItem(colors) { Title = CoreApp.Resolve<IAppContext>().GetResString(TravellerDescription), SubTitle = NumberAdults },
                new StyledLabelValueMenuItem(colors) { Title = CoreApp.Resolve<IAppContext>().GetResString(ChildrenDescription), SubTitle = NumberChildren },
                new StyledLabelValueMenuItem(colors) { Title = CoreApp.Resolve<IAppContext>().GetResString(BikesDescription), SubTitle = NumberBikes},
                new StyledLabelValueMenuItem(colors) { Title = CoreApp.Resolve<IAppContext>().GetResString(StartStopDescription), SubTitle = StartStop },
                new StyledLabelValueMenuItem(colors) { Title = CoreApp.Resolve<IAppContext>().GetResString(DestinationStopDescription), SubTitle = DestinationStop },
                new StyledLabelValueMenuItem(colors) { Title = CoreApp.Resolve<IAppContext>().GetResString(ValidFromDescription), SubTitle = ValidFrom },
                new StyledLabelValueMenuItem(colors) { Title = CoreApp.Resolve<IAppContext>().GetResString(ValidToDescription), SubTitle = ValidTo }
            };
        }
    }
}
