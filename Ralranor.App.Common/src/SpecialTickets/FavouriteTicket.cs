/*
 * Wraps a ProductItem as a menu entry for a favourite ticket and turns its on-screen parameters
 * into display values: a title, a Visible or Gone state and a text for each of start, via,
 * destination, tariff class and validity. Each property looks up its parameter from ProductItem by
 * screen type on every read and caches nothing, so a newly assigned ProductItem shows on the next
 * read. A null ProductItem, a missing parameter or one of another type gives Gone and an empty
 * text.
 */
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.PurchaseConfiguration;
using System;

namespace Ralranor.App.Common.SpecialTickets
{
    public class FavouriteTicket : MenuItem
    {
        public FavouriteTicket()
        {
        }

        /// <summary>
        /// Sets only Id; ProductItem stays null, so every derived property reads as Gone or ""
        /// until it is assigned.
        /// </summary>
        public FavouriteTicket(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; set; }

        public ProductItem ProductItem { get; set; }

        public string Title { get => ProductItem?.Title; }

        /// <summary>
        /// Gone when ProductItem is null, when GetParameter returns null or when the result is not
        /// a StartParameter; the four properties below use the same test with their own type.
        /// </summary>
        public VisibilityState StartVisibility { get => ProductItem?.GetParameter(ParamOnScreenTypeType.Start) as StartParameter == null ? VisibilityState.Gone : VisibilityState.Visible; }

        public VisibilityState ViaVisibility { get => ProductItem?.GetParameter(ParamOnScreenTypeType.Via) as ViaParameter == null ? VisibilityState.Gone : VisibilityState.Visible; }

        public VisibilityState DestinationVisibility { get => ProductItem?.GetParameter(ParamOnScreenTypeType.Destination) as DestParameter == null ? VisibilityState.Gone : VisibilityState.Visible; }

        public VisibilityState TariffClassVisibility { get => ProductItem?.GetParameter(ParamOnScreenTypeType.TariffClass) as TariffClassParameter == null ? VisibilityState.Gone : VisibilityState.Visible; }

        public VisibilityState ValidityVisibility { get => ProductItem?.GetParameter(ParamOnScreenTypeType.Validity) as ValidityParameter == null ? VisibilityState.Gone : VisibilityState.Visible; }

        public string StartText
        {
            get
            {
                StartParameter param = ProductItem?.GetParameter(ParamOnScreenTypeType.Start) as StartParameter;

                if (param != null)
                {
                    // The station name wins, and the zone name is used only when the station name
                    // is null, empty or whitespace; for example, station "" with zone "A" gives
                    // "A".
                    if (!string.IsNullOrWhiteSpace(param.Station?.Name))
                        return param.Station?.Name;

                    if (!string.IsNullOrWhiteSpace(param.TariffZone?.Name))
                        return param.TariffZone?.Name;

                    // Reached when neither name has visible text, so the view gets "" rather than
                    // null.
                    return "";
                }

                return "";
            }
        }

        public string DestinationText
        {
            get
            {
                // Same fallback order as StartText, applied to the destination parameter.
                DestParameter param = ProductItem?.GetParameter(ParamOnScreenTypeType.Destination) as DestParameter;

                if (param != null)
                {
                    if (!string.IsNullOrWhiteSpace(param.Station?.Name))
                        return param.Station?.Name;

                    if (!string.IsNullOrWhiteSpace(param.TariffZone?.Name))
                        return param.TariffZone?.Name;

                    return "";
                }

                return "";
            }
        }

        public string ViaText
        {
            get
            {
                ViaParameter param = ProductItem?.GetParameter(ParamOnScreenTypeType.Via) as ViaParameter;

                if (param != null)
                {
                    // Unlike the start and destination texts, there is no blank check, so whatever
                    // SelectedItemAsString returns is passed on as is.
                    return param.SelectedItemAsString;
                }

                return "";
            }
        }

        public string TariffClassText
        {
            get
            {
                TariffClassParameter param = ProductItem?.GetParameter(ParamOnScreenTypeType.TariffClass) as TariffClassParameter;

                if (param != null)
                {
                    return param.SelectedItemAsString;
                }
                return "";
            }
        }

        public string ValidityText
        {
            get
            {
                ValidityParameter param = ProductItem?.GetParameter(ParamOnScreenTypeType.Validity) as ValidityParameter;

                if (param != null)
                {
                    // Like the via and tariff class texts, it uses the parameter's own string form
                    // of its selected item.
                    return param.SelectedItemAsString;
                }
                return "";
            }
        }
    }
}
