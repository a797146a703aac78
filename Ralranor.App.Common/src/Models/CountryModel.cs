/*
 * Plain pair of a country code and its display name.
 */
namespace Ralranor.App.Common.Models
{
    public class CountryModel
    {
        public CountryModel()
        {
        }

        public CountryCode CountryCode { get; set; }
        public string CountryName { get; set;}
    }
}
