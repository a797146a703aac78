/*
 * Holds a birth-date product parameter with an id, title and description resource ids and the date
 * itself. PossibleValues lists further BirthDateParameter instances, and Type is always
 * BirthDateParameter.
 */
using System;
using System.Collections.Generic;
using Ralranor.App.Module.Ticketing.Contracts.Products;

namespace Ralranor.App.Module.Ticketing.NewProductParameter
{
    public class BirthDateParameter : IProductParameter
    {
        public string Id { get; set; }
        public ProductParameterType Type => ProductParameterType.BirthDateParameter;
        public string TitleResourceId { get; set; }
        public string DescriptionResourceId { get; set; }

        public DateTime BirthDate { get; set; }

        public List<BirthDateParameter> PossibleValues { get; set; }
    }
}
