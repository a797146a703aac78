/*
 * Lists the backend adapter configurations that ICustomizationData reports as
 * AdapterConfiguration. Numeric values are set explicitly and grouped in blocks of a hundred per
 * backend family: Multi at 100, Defas at 200, Efa in the 300s, HafasXml in the 400s, Trias 1.1 at
 * 600, Trias 1.2 in the 700s and WebIt at 800. Each member carries a Description text.
 */
using System.ComponentModel;

// ReSharper disable InconsistentNaming

namespace Ralranor.TravelEnquiry.Definitions
{
    public enum AdapterConfigurationEnum
    {
        /// <summary>
        /// Value 0, so an unset AdapterConfigurationEnum reads as Default.
        /// </summary>
        [Description("Default")]
        Default = 0,

        [Description("Multi_Mrb")]
        Multi_Mrb = 100,

        [Description("Defas_BrbBobMeridian")]
        Defas_BrbBobMeridian = 200, // version 11 

        [Description("Efa_Vms")]
        Efa_Vms = 300, // version 10

        [Description("Efa_Vvv")]
        Efa_Vvv = 301, // version 10

        [Description("Efa_Mvv")]
        Efa_Mvv = 302, // version 10

        [Description("Efa_Telvilia")]
        Efa_Telvilia = 303,

        [Description("Efa_Dorlerix")]
        Efa_Dorlerix = 304,

        [Description("Efa_Wft")]
        Efa_Wft = 305,

        /// <summary>
        /// The Description casing, MelraVex, differs from the member name Melravex, so name and
        /// description cannot be treated as the same string.
        /// </summary>
        [Description("Efa_MelraVex")]
        Efa_Melravex = 306,

        [Description("HafasXml_Heag")]
        HafasXml_Heag = 400,

        [Description("HafasXml_Nasa")]
        HafasXml_Nasa = 401,

        [Description("Trias11_Wft")]
        Trias11_Wft = 600,

        /// <summary>
        /// The 700 block holds the Trias 1.2 configurations; 700, 702, 704 and 705 are Melravex
        /// variants.
        /// </summary>
        [Description("Trias12_Melravex")]
        Trias12_Melravex = 700,

        [Description("Trias12_Bw")]
        Trias12_Bw = 701,

        /// <summary>
        /// Differs from Trias12_Melravex only in the MIME type, according to its description.
        /// </summary>
        [Description("Trias12_Melravex (text/xml)")]
        Trias12_Melravex_MimeTypeTextXml = 702,

        [Description("Trias12_Dorlerix")]
        Trias12_Dorlerix = 703,

        [Description("Trias12_Melravex (text/xml) mit Tarifrechner")]
        [System.Obsolete("Use WelveRelTarifrechnerConfig")]
        Trias12_Melravex_Tc = 704,

        [Description("Trias12_Melravex (text/xml) mit Tarifrechner (Test)")]
        [System.Obsolete("Use WelveRelTarifrechnerConfig")]
        Trias12_Melravex_TcTest = 705,

        [Description("WebIt Gateway Melravex. Not (yet) implemented")]
        WebItGatWay_Melravex = 801
    }
}
