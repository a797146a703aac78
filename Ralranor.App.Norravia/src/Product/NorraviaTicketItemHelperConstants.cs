/*
 * Ticket identifier strings kept as const, so compiled callers embed the values and need
 * rebuilding after changes.
 */
namespace Ralranor.App.Norravia.Product
{
    public static class NorraviaTicketItemHelperConstants
    {
        public const string EmployeeTicketGattungsIdFirstPart = "072-";
        public const string PupilMonthTicketGattungsId = "008-11";
        public const string BerlinMonthSTicketGattungsId = "008-34";
        public const string FlexTicketGattungsId = "071-61";
    }
}
