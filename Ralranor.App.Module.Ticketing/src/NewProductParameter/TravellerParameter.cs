/*
 * Holds a traveller product parameter with a count, a LessAllowed flag and a list of Traveller
 * entries. Each entry holds a salutation and a first and last name.
 */
using System.Collections.Generic;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Module.Ticketing.NewProductParameter
{
    public class TravellerParameter : IProductParameter
    {
        /// <summary>
        /// This is set independently of Travellers, and nothing here keeps the two in step.
        /// </summary>
        public int Count { get; set; }
        public bool LessAllowed { get; set; }
        public List<Traveller> Travellers { get; set; }
        public ProductParameterType Type => ProductParameterType.TravellerParameter;
        public string TitleResourceId { get; set; }
        public string DescriptionResourceId { get; set; }
    }

    public class Traveller
    {
        public Salutations Salutation { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
