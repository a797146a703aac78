/*
 * Represents a station monitor entry as a menu item: a station, its request parameters and the
 * images, colour and hint shown with it.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;
using Ralranor.Api.Core.Contracts;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.Models {

    public class StationMonitorModel : MenuItem {

        /// <summary>
        /// A plain auto-property, unlike the four below, which go through the base class's Get and
        /// Set.
        /// </summary>
        public TravelPoint Station { get; set; }

        public RequestParams RequestParams { get; set; }

        public IImage StationImage { get; set; }

        /// <summary>
        /// Stored through the base Get/Set together with the other image-related values below.
        /// </summary>
        public IColor ImageColor {
            get => Get<IColor>();
            set => Set(value);
        }

        public IImage AdditionalImage {
            get => Get<IImage>();
            set => Set(value);
        }

        public ITextResource AdditionalImageHint {
            get => Get<ITextResource>();
            set => Set(value);
        }

        public VisibilityState AdditionalImageVisibility {
            get => Get<VisibilityState>();
            set => Set(value);
        }

        /// <summary>
        /// Assigns each of the seven properties from the source, so any state inherited from
        /// MenuItem starts at its defaults in the copy. A null model throws when its Station is
        /// read.
        /// </summary>
        public static StationMonitorModel CreateCopy(StationMonitorModel model) {
            var copy = new StationMonitorModel {
                Station = model.Station,
                RequestParams = model.RequestParams,
                StationImage = model.StationImage,
                ImageColor = model.ImageColor,
                AdditionalImage = model.AdditionalImage,
                AdditionalImageHint = model.AdditionalImageHint,
                AdditionalImageVisibility = model.AdditionalImageVisibility
            };
            return copy;
        }
    }
}
