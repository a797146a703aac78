/*
 * Kind of identification medium a ticket can be bound to, numbered 1 to 9; None, 0, means no
 * medium.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Products
{
    public enum IdentificationMediaType
    {
        None = 0,
        ECCard = 1,
        CreditCard = 2,
        LoyaltyCard = 3,
        IdentityCard = 4,
        Passport = 5,
        PhoneNumber = 6,
        SocialPass = 7,
        PupilIdentityCard = 8,
        StudentIdentityCard = 9
    }
}
