namespace Ralranor.App.Dordalio.Models
{
    public enum TransportationCompanyType
    {
        StadtwerkeMuenster,
        Eurobahn,
        /// <summary>
        /// Value 2 is left unused, so Bralaza is 4 and Hamm is 5.
        /// </summary>
        Valravel = 3,
        Bralaza,
        Hamm,

        // The operators' current names, which the settings and the contact mapping use.
        CalsaNix = StadtwerkeMuenster,
        Jalsavio = Eurobahn,
        Ralvatia = Hamm,
    }
}
