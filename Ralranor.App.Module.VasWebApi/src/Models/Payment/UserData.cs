/*
 * Person and address data sent when starting a pay method registration.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Payment
{
    public class UserData
    {
        public string Name { get; set; }
        public string Surname { get; set; }
        /// <summary>
        /// Kept as a string, such as "01.01.1975" in the StartRegistrationRequest example, and not
        /// parsed here.
        /// </summary>
        public string DateOfBirth { get; set; }
        public string Email { get; set; }

        
        public string Street { get; set; }
        public string HouseNumber { get; set; }
        public string Zip { get; set; }
        public string City { get; set; }
        public string IsoCountryCode { get; set; }
    }
}
