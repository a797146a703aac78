using System;
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.ProductSearchInfo
{
    /// <summary>
    /// With an object of type "TravelEnquiryWaypoint" a tariff point can be specified using various means of identification, such as
    ///    its eidos number, its unique ID, or other service identification.
    /// Depending up on the type of tariff point, different means of identification can be applied.
    /// Example: <br/>
    /// {<br/>
    ///     "Ident": "Berlin",<br/>
    ///     "ShortDescription": "Berlin",<br/>
    ///     "LongDescription": null,<br/>
    ///     "MeansOfTransport": "ST",<br/>
    ///     "XGeo": null,<br/>
    ///     "YGeo": null,<br/>
    ///     "IdentsByNamespaces": {<br/>
    ///        "ST": "16000"<br/>
    ///     } <br/>
    /// }<br/>
    /// </summary>
    public class TravelEnquiryWaypoint
    {
        /// <summary>
        /// Tariff point number
        /// </summary>
        public string Ident { get; set; }
        /// <summary>
        /// Description <br/>
        /// Example: Hamburg Hbf / Um den Ausopferungsberg
        /// </summary>
        public string ShortDescription { get; set; }
        /// <summary>
        /// Long description <br/>
        /// Example: Hamburg Hbf / Um den Ausopferungsberg (S Landungsbrücken)
        /// </summary>
        public string LongDescription { get; set; }
        /// <summary>
        /// Transport type <br/>
        /// Example: BUS
        /// </summary>
        public string MeansOfTransport { get; set; }
        /// <summary>
        /// Geo location X <br/>
        /// Example: 13.384219
        /// </summary>
        public Nullable<double> XGeo { get; set; }
        /// <summary>
        /// Geo location Y <br/>
        /// Example: 52.512946
        /// </summary>
        public Nullable<double> YGeo { get; set; }
        /// <summary>
        /// Dictionary with additional identifikation parameters <br/>
        /// </summary>
        public IDictionary<string, string> IdentsByNamespaces { get; set; }

        /// <summary>
        /// Finer transport type below MeansOfTransport; may be null.
        /// </summary>
        public string SubMeansOfTransport { get; set; }

        /// <summary>
        /// IFOPT stop identifier, optional.
        /// </summary>
        public string Ifopt { get; set; }
    }
}
