/*
 * Represents one issued online ticket, with its layout data as a raw string dictionary and a typed
 * CommonLayoutData view built from it on first read. The getter serializes the dictionary to JSON
 * and reads it back as CommonLayoutData, so keys fill same-named properties. It then caches the
 * result.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    public class OnlineTicketDomainModel
    {
        /// <summary>
        /// Cache for the typed view; once it is set, later edits to LayoutData are not reflected in
        /// it.
        /// </summary>
        private CommonLayoutData _commonLayoutData;

        public string Barcode { get; set; }
        public bool Error { get; set; }
        public string ExternalTicketId { get; set; }
        public Dictionary<string, string> LayoutData { get; set; }
        public CommonLayoutData CommonLayoutData
        {
            get
            {
                // When LayoutData is null, the JSON text is "null" and deserialization yields
                // null, so nothing is cached and every read repeats the work and returns null.
                if (_commonLayoutData == null)
                {
                    var json = JsonConvert.SerializeObject(LayoutData);
                    _commonLayoutData = JsonConvert.DeserializeObject<CommonLayoutData>(json, 
                        new JsonSerializerSettings
                        { 
                            Error = delegate (object se, Newtonsoft.Json.Serialization.ErrorEventArgs ev)
                            {
                                // Marking each error handled lets deserialization skip bad values
                                // and go on: {"Price":"abc"} leaves Price at 0 while the other
                                // keys still map.
                                ev.ErrorContext.Handled = true;
                            }
                        });
                }
                return _commonLayoutData;
            }
        }
        public TicketStatus TicketStatus { get; set; }
    }
}
