/*
 * Wraps a Relation as the typed payload of a product request; Relation adds an external
 * price-level ident and tariff point Guids.
 */
using System;
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    public class RelationRequestModel : BaseProductRequest
    {
        public Relation TypedModel { get; set; }
    }

    public partial class Relation
    {
        public string PriceLevelIdentExternal { get; set; }

        public IEnumerable<Guid> TariffPointsIdent { get; set; }
    }
}
