namespace Ralranor.App.Core.Contracts
{
	using System.Threading.Tasks;

	/// <summary>
	/// App store helper.
	/// </summary>
	public interface IAppStoreHelper
	{
		/// <summary>
		/// Opens the app store.
		/// </summary>
		/// <returns>The app store.</returns>
		/// <param name="url">URL.</param>
		Task OpenAppStore(string url);

		/// <summary>
		/// Opens an external app or store (if app is not installed)
		/// </summary>
		/// <param name="appId">App id.</param>
		Task OpenExternalAppOrStore(string appId);
    }
}
