namespace Ralranor.App.Module.Ticketing.Stations
{
    using System.Collections.Generic;

    /// <summary>
    ///     Station filter for tariff.
    /// </summary>
    public class TariffZone
    {
        /// <summary>
        ///     Tariff point ident.
        /// </summary>
        public string TariffPointIdent { get; set; }

        /// <summary>
        ///     Station ident number.
        /// </summary>
        public string Ident { get; set; }

        /// <summary>
        ///     Station name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///     Product value of the station.
        /// </summary>
        public string Pv { get; set; }

        /// <summary>
        ///     Test automation id.
        /// </summary>
        public string TestAutomationId => "TariffPoint_" + this.Ident;

        /// <summary>
        ///     List of assigned stations of tariff point.
        /// </summary>
        public List<string> AssignedStations { get; set; }

        /// <summary>
        ///     Check equality by own members.
        /// </summary>
        /// <param name="obj">Object to compare.</param>
        /// <returns>True if the object is an equal tariff zone.</returns>
        public override bool Equals(object obj)
        {
            // The "as" cast gives null for a non-TariffZone object or null, so Equals then returns
            // false.
            var tariffZone = obj as TariffZone;

            return tariffZone != null && this.Equals(tariffZone);
        }

        /// <summary>
        ///     Check equality by own members.
        /// </summary>
        /// <param name="other">Tariff zone to compare.</param>
        /// <returns>True if the tariff zones are equal.</returns>
        protected bool Equals(TariffZone other)
        {
            // Two separate instances are equal when every compared member matches.
            // AssignedStations is not compared.
            bool result = other != null && this.Name == other.Name && this.Ident == other.Ident && this.Pv == other.Pv
                          && this.TariffPointIdent == other.TariffPointIdent;

            return result;
        }

        /// <summary>
        ///     Get hash code from this object.
        /// </summary>
        /// <returns>Hash code from this object.</returns>
        public override int GetHashCode()
        {
            // unchecked lets the multiply-by-397 steps wrap around on overflow instead of
            // throwing.
            unchecked
            {
                // The hash is built from the same members as the member-based Equals above.
                int hashCode = 0;
                // A null Name, Ident, Pv or TariffPointIdent contributes zero to the hash.
                hashCode = (hashCode * 397) ^ (this.Name?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (this.Ident?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (this.Pv?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (this.TariffPointIdent?.GetHashCode() ?? 0);

                return hashCode;
            }
        }
    }
}
