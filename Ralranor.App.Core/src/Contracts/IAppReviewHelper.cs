namespace Ralranor.App.Core.Contracts
{
	using System.Threading.Tasks;

	/// <summary>
	/// App review helper.
	/// </summary>
	public interface IAppReviewHelper
	{
		/// <summary>
		/// Requests the review.
		/// </summary>
		/// <returns>The review.</returns>
		Task RequestReview();
	}
}
