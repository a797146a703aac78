/*
 * Pairs sign-up user data with a list of addresses. The constructor sets both, and both stay
 * settable afterwards.
 */
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.Account
{
    public class SignUpWithAddressModel
    {
        public SignUpWithAddressModel(SignUpUserData signUp, IEnumerable<Address> addresses)
        {
            SignUp = signUp;
            Addresses = addresses;
        }

        public SignUpUserData SignUp { get; set; }

        public IEnumerable<Address> Addresses { get; set; }
    }
}
