/*
 * Menu item for a saved connection. Route data and the start and destination images are plain
 * auto-properties, while the four additional-image values go through the MenuItem base's Get and
 * Set store. CreateCopy writes every property into a new instance through its setters.
 */
namespace Ralranor.App.Common.Enquiry.Models
{
    using System.Collections.Generic;
    using Ralranor.Api.Core.Contracts;
    using Ralranor.App.Core.Contracts.UserInterface.Style;
    using Ralranor.App.Core.Menus;
    using Ralranor.App.Core.Utilities;
    using Ralranor.TravelEnquiry.Models;

    public class TravelEnquirySavedConnectionModel : MenuItem
    {
        public TravelPoint From { get; set; }

        public TravelPoint To { get; set; }

        public List<TravelPoint> ViaList { get; set; }

        public RequestParams RequestParams { get; set; }

        public IImage StartImage { get; set; }

        public IImage DestinationImage { get; set; }

        public IImage AdditionalImage
        {
            get => Get<IImage>();
            set => Set(value);
        }

        public ITextResource AdditionalImageHint
        {
            get => Get<ITextResource>();
            set => Set(value);
        }

        public IColor AdditionalImageColor
        {
            get => Get<IColor>();
            set => Set(value);
        }

        public VisibilityState AdditionalImageVisibility
        {
            get => Get<VisibilityState>();
            set => Set(value);
        }

        public static TravelEnquirySavedConnectionModel CreateCopy(TravelEnquirySavedConnectionModel model)
        {
            // The copy is shallow: the same ViaList list instance is assigned, so adding or
            // removing a via point in one list shows up in the other. The source model must not be
            // null.
            var copy = new TravelEnquirySavedConnectionModel
            {
                From = model.From,
                To = model.To,
                ViaList = model.ViaList,
                RequestParams = model.RequestParams,
                StartImage = model.StartImage,
                DestinationImage = model.DestinationImage,
                AdditionalImage = model.AdditionalImage,
                AdditionalImageColor = model.AdditionalImageColor,
                AdditionalImageVisibility = model.AdditionalImageVisibility,
                AdditionalImageHint = model.AdditionalImageHint
            };

            return copy;
        }
    }
}
