using System;
using System.Linq;
using System.Collections.Generic;
using Ralranor.TravelEnquiry.Utilities;

namespace Ralranor.TravelEnquiry.Models
{
    /// <summary>
    /// IFOPT Notation Generator / Parser
    /// https://de.wikipedia.org/wiki/IFOPT
    /// http://www.transmodel-cen.eu/model/
    /// </summary>
    public class Ifopt
    {
        /// <summary>
        /// Number of colon-separated IFOPT parts; the accessors read indices 0 to 4, so the list is
        /// padded to this length.
        /// </summary>
        private const int STELLEN = 5;
        private List<string> _elements;

        /// <summary>
        /// Country-Code
        /// </summary>
        /// <value>
        /// The land.
        /// </value>
        public string Land
        {
            get
            {
                // Only stop-type IDs have country, municipal, group, zone and point parts; any
                // other type yields an empty string.
                if (Type != Definitions.TypedLocationTypeEnum.Stop)
                {
                    return "";
                }
                return _elements[0];
            }
        }

        /// <summary>
        /// State/Municipal
        /// </summary>
        /// <value>
        /// The gemeinde.
        /// </value>
        public string Gemeinde
        {
            get
            {
                if (Type != Definitions.TypedLocationTypeEnum.Stop)
                {
                    return "";
                }
                return _elements[1];
            }
        }

        /// <summary>
        /// Groupnumber of stop
        /// </summary>
        /// <value>
        /// The haltestelle.
        /// </value>
        public string Haltestelle
        {
            get
            {
                if (Type != Definitions.TypedLocationTypeEnum.Stop)
                {
                    return "";
                }
                return _elements[2];
            }
        }

        /// <summary>
        /// Zone number inside a group of stops
        /// </summary>
        /// <value>
        /// The steig.
        /// </value>
        public string Steig
        {
            get
            {
                if (Type != Definitions.TypedLocationTypeEnum.Stop)
                {
                    return "";
                }
                return _elements[3];
            }
        }

        /// <summary>
        /// Point details or (in Germany normally unused) a service point number inside a group of stops and zone
        /// </summary>
        /// <value>
        /// The mast.
        /// </value>
        public string Mast
        {
            get
            {
                if (Type != Definitions.TypedLocationTypeEnum.Stop)
                {
                    return "";
                }
                return _elements[4];
            }
        }

        /// <summary>
        /// PoI-Identifier (unique felem + mast)
        /// </summary>
        /// <value>
        /// PoI Identifier
        /// </value>
        public string PoiId
        {
            get
            {
                // For POI-type IDs the identifier sits in the second part (index 1), where a stop
                // would hold the municipal part.
                if (Type != Definitions.TypedLocationTypeEnum.POI)
                {
                    return "";
                }
                return _elements[1];
            }
        }

        /// <summary>
        /// To avoid empty elements, will be replaced with an empty string
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private string ElementValue(string value)
        {
            // Spares callers a null check; null becomes an empty string.
            if (value != null)
            {
                return value;
            }
            return "";
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public Definitions.TypedLocationTypeEnum Type { get; set; }

        private Ifopt()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Ifopt"/> class.
        /// </summary>
        /// <param name="ifopt">The ifopt.</param>
        public Ifopt(string ifopt)
        {
            // A null argument throws here. Extra parts beyond five are kept but are not reached by
            // the accessors. For example "de:08111:6115" gets two empty parts appended, giving
            // five.
            _elements = ifopt.Split(':').ToList();
            while (_elements.Count < STELLEN)
            { 
                _elements.Add("");
            }
            // Runs last because the type is derived from the padded parts.
            Type = this.ToLocationType();
        }

        /// <summary>
        /// Returns several elements of the ifopt
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="count">The count.</param>
        /// <returns></returns>
        public string GetElements(int index, int count)
        {
            // An index past the fifth part returns empty rather than throwing.
            if (index >= STELLEN)
            {
                return "";
            }

            // Clamps count so the range ends at the fifth part. For example index 3 with count 4
            // gives 5 - 3 = 2 parts. A negative index or count is not handled and makes GetRange
            // throw.
            var c = (index + count) > STELLEN ? STELLEN - index : count;
            if (c == 0)
            {
                return "";
            }

            List<string> elements = _elements.GetRange(index, c);
            return String.Join(":", elements);
        }
    }
}
