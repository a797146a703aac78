using System;
using System.Linq;
using System.Collections.Generic;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Utilities;

namespace Ralranor.TravelEnquiry.Models
{
    /// <summary>
    /// The object represents the result of a journey inquiry. The object reflects a complete journey from the place of departure 
    /// to the place of destination, with no changes to the conditions of data request. .
    /// </summary>
    public class Connection
    {
        // ReSharper disable once EmptyConstructor
        /// <summary>
        /// Instantiates a new <see cref="Connection"/>
        /// </summary>
        public Connection()
        {
        }

        /// <summary>
        /// ID to uniquely identify a single connection depending on the course and the keys 
        /// (specific arrival and departure times) of the trip
        /// e.g. Departure and arrival time is the same in operation, 
        /// but the connection consists of different movement
        /// </summary>
        public string ConnectionIdentifier => GetConnectionId();

        /// <summary>
        /// The reference object to reproduce connection information: does not apply to all
        /// services. If available, the reference object includes at least the request 
        /// parameters used for the inquiry. This information may be the basis for extended 
        /// inquiry on the same connection (e.g. prices, booking, etc.).
        /// </summary>
        public ConnectionRef Reference { get; set; }

        /// <summary>
        /// This information on stating the journey's details: initial information is departure time 
        /// and place, and optionally a note.
        /// </summary>
        public TravelPoint Start { get; set; }

        /// <summary>
        /// This information on stating the journey's details: final information includes arrival 
        /// time and place, and optionally a note.
        /// </summary>
        public TravelPoint Destination { get; set; }

        /// <summary>
        /// Important for the whole journey as a note beyond the specific journey and distance information
        /// Detailed notes on sections can be found in the constituent journey information
        /// </summary>
        public List<TravelInformation> Information { get; set; }

        /// <summary>
        /// Ein Abschnitt ist ein Teilstück einer Reise von genau einem Start und einem Ziel, die nicht durch weitere
        /// Zwischenhalte unterbrochen wird. Da Service- und Mobilitätsanbieter je nach technischer Auslegung der Services
        /// unterscheidliche Reisen vermitteln bzw. ermöglichen, wird das Reiseergebnis in Abschnitte strukturiert. Jeder
        /// Abschnitt stellt daher den der Zeit nach aufeinander folgenden Teil der Reise dar, der jeweils mit einem gleichen
        /// Mobilitätsmittel in genau einer Fahrplanfahrt zurückgelegt wird.
        /// Somit sind die enthaltenen Abschnitte der Reise zeitlich aufeinander gefolgt.
        /// Im Regelfall sind die Abschnitte auch räumlich aufeinander gefolgt, dass heißt das Ziel des Abschnitts
        /// entspricht räumlich dem Start des darauffolgenden Abschnitts.
        /// </summary>
        public List<Section> Sections { get; set; }

        /// <summary>
        /// A tariff int details.
        /// </summary>
        public List<TariffInfo> TarifficationData { get; set; }

        /// <summary>
        /// If the connection contains external services this list contains information of 
        /// external service provider like name and logo.
        /// </summary>
        public List<ProductInfo> ExternalProducts { get; set; }


        /// <summary>
        /// Return true if the arrival time is delayed
        /// </summary>
        /// <returns></returns>
        public bool IsDelayed(bool considerInterchangesToo = true)
        {
            // Any exception below, such as a null Sections list or a section without destination
            // or arrival, makes the method report false rather than throw.
            bool isDelayed = false;
            try
            {
                // Nullable comparison: if either time is null the result is false, so missing
                // estimates never count as delay.
                isDelayed = (Destination?.Arrival != null) && 
                                           Destination.Arrival.Estimated > Destination.Arrival.Scheduled;

                if (considerInterchangesToo)
                {
                    // Any single section arriving late sets the flag; the loop never resets it to
                    // false.
                    foreach (var section in Sections)
                    {
                        var estimated = section.Destination.Arrival.Estimated;
                        var scheduled = section.Destination.Arrival.Scheduled;

                        if (estimated != null && scheduled != null && estimated > scheduled) isDelayed = true;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return false;
            }


            return isDelayed;
        }

        /// <summary>
        /// Return true if a section of the connection is disturbed
        /// </summary>
        /// <returns></returns>
        public bool IsDisturbed()
        {
            // Null or empty Sections yields false; sections with null Information count as
            // undisturbed.
            bool isDisturbed = false;
            if (Sections != null && Sections.Count > 0)
                foreach (var i in Sections)
                {
                    isDisturbed |= (i.Information?.Where(information => information.Type == InformationType.Disruption)
                                       .ToList()
                                       .Count ?? 0) > 0;
                }

            return isDisturbed;
        }

        /// <summary>
        /// Built from scheduled times, course type and line of every section in order, then SHA-256
        /// hashed, so equal schedules on different courses get different IDs. Estimated times are
        /// excluded, so delays do not change the ID. Throws if Sections or a section's Course is
        /// null, since Course.Type is accessed without a null check.
        /// </summary>
        private string GetConnectionId()
        {
            var strb = new System.Text.StringBuilder();
            foreach (Section section in Sections)
            {
                strb.Append(section.Start?.Departure?.Scheduled?.ToString() ?? "");
                strb.Append(section.Destination?.Arrival?.Scheduled?.ToString() ?? "");
                strb.Append(section.Course.Type.ToString());
                strb.Append(section.Course?.Line ?? "");
            }
            
            return HashCodeHelper.GetStringSha256Hash(strb.ToString());
        }

    }
}
