/*
 * Switches for the product groups view model; the one-group switch defaults to true and the skip
 * switch to false.
 */
namespace Ralranor.App.Common.Enquiry.Configs
{
	public class ConnectionsConfig
	{
		public ConnectionsConfig ()
		{
            ShowProductGroupsViewModelIfJustOneGroupExists = true;
		}

		public bool SkipProductGroupsViewModel { get; set; }
		public bool ShowProductGroupsViewModelIfJustOneGroupExists { get; set; }
	}
}
