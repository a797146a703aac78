using Android.Views;

namespace Ralranor.App.Core.Droid.Utilities
{
    /// <summary>
    /// A view's UI test automation id is its content description, which the UI tests find views by.
    /// </summary>
    public static class TestAutomationExtensions
    {
        extension(View view)
        {
            public string TestAutomationId
            {
                get => view.ContentDescription;
                set => view.ContentDescription = value;
            }
        }
    }
}
