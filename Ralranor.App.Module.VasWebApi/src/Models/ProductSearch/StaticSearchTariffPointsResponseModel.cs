/*
 * Response pairing a version string with the tariff point idents listed for it.
 */
using System;
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    public class StaticSearchTariffPointsResponseModel
    {
        public string Version { get; set; }
        public IEnumerable<string> TariffPointIdents { get; set; }
    }
}
