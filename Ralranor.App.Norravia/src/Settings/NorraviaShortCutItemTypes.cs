/*
 * Type keys that tell the app's shortcut items apart.
 */
namespace Ralranor.App.Norravia.Settings
{
	public class NorraviaShortCutItemTypes
	{
		public const string Singletrip = "Singletrip";
		public const string Dayticket = "Dayticket";
		public const string Wallet = "Wallet";
	}
}
