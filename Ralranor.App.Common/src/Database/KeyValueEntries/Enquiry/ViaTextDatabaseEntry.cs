using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.VasWebApi.Domain.Models;

namespace Ralranor.App.Common.Database.KeyValueEntries.Enquiry
{
    /// <summary>
    /// Stored form of the via text response; ViaText, DisplayText and SpnvText are kept side by
    /// side so none is lost on reload.
    /// </summary>
    public class ViaTextDatabaseEntry : IKeyValueDatabaseEntry
    {
        /// <summary>
        /// Indicate the ident of the leg.
        /// </summary>
        public string? Ident { get; set; }

        /// <summary>
        /// Summarises the names of the departure station of the first leg, the arrival stop of the last leg and, in addition, the route content and the vias.
        /// </summary>
        public string? ViaText { get; set; }

        /// <summary>
        /// This shows a route that has been shortened, adapted for the sales channel, as it is shown e.g. on the ticket
        /// </summary>
        public string? DisplayText { get; set; }

        /// <summary>
        /// This shows the journey originally received from the PT NAP, without any changes
        /// </summary>
        public string? SpnvText { get; set; }

        /// <summary>
        /// Fields map one to one; nothing is trimmed or merged.
        /// </summary>
        public ViaTextResponseDomainModel ToViaText()
        {
            return new ViaTextResponseDomainModel
            {
                DisplayText = DisplayText,
                Ident = Ident,
                SpnvText = SpnvText,
                ViaText = ViaText
            };
        }

        /// <summary>
        /// Returns null for a null via text, which the relation entry relies on for relations
        /// without one.
        /// </summary>
        public static ViaTextDatabaseEntry FromViaText(ViaTextResponseDomainModel viaText)
        {
            if (viaText == null) { return null; }
            
            return new ViaTextDatabaseEntry
            {
                DisplayText = viaText.DisplayText,
                Ident = viaText.Ident,
                SpnvText = viaText.SpnvText,
                ViaText = viaText.ViaText
            };
        }
    }
}
