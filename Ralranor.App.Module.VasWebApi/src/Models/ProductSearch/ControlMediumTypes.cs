/*
 * Kinds of medium used to identify a ticket holder. Most members carry a German display text in a
 * Description attribute; the last three carry none.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    public enum ControlMediumTypes
    {
        [Description("Unbekannt")] Unbekannt = 0,
        [Description("Personalausweis")] IdentityCard = 1,
        [Description("Führerschein")] DriversLicense = 2,
        [Description("Pass")] Pass = 3,
        [Description("Studentenausweis")] Studentenausweis = 65,
        [Description("EC-Karte")] EC = 69,
        [Description("Kreditkarte")] Kreditkarte = 75,
        /// <summary>
        /// This shares its description with IdentityCard, so the text alone can't tell 1 and 80
        /// apart.
        /// </summary>
        [Description("Personalausweis")] Personalausweis = 80,
        [Description("Reisepass")] Reisepass = 82,
        [Description("Schülerausweis")] Schuelerausweis = 83,
        [Description("Telefonnummer")] Telefonnummer = 84,
        [Description("Sozialpass")] Sozialpass = 90,
        [Description("ÖPNV-Kundenkarte")] OepnvKundenkarte = 214,
        /// <summary>
        /// Serializers that honour EnumMember write this text instead of the member name.
        /// </summary>
        [Description("amtl. Lichtbildausweis")] [EnumMember(Value = "amtl. Lichtbildausweis")] Lichtbildausweis = 999,
        /// <summary>
        /// These follow 999 without values, so they are 1000, 1001 and 1002.
        /// </summary>
        None,
        // Media the brand's ticket identification (005) tells apart; matched by name, as they carry no description.
        Chipcard,
        BerlinPass,
    }
}
