/*
 * An empty type deriving from Java.Lang.Object; it adds no members or behaviour.
 */
namespace Ralranor.App.Common.Enquiry.Droid.Services.Subscriptions
{
    public class SubscriptionJobServiceReceiver : Java.Lang.Object
    {
    }
}
