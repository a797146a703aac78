/*
 * Tells last-search items from favourite items, with implicit values 0 and 1.
 */
namespace Ralranor.App.Common.Enquiry.Models
{
    public enum EnquiryHorizontalItemIdentifier
    {
        LastSearches,
        Favorites
    }
}
