namespace Ralranor.App.Core.Contracts
{
    using System.Threading.Tasks;

	/// <summary>
	/// Screen brightness service.
	/// </summary>
	public interface IScreenBrightnessService
	{
		/// <summary>
		/// Sets the brightness.
		/// </summary>
		/// <param name="newBrightness">New brightness.</param>
		void SetBrightness(float newBrightness);

		/// <summary>
		/// Sets the brightness animated.
		/// </summary>
		/// <returns>The brightness animated.</returns>
		/// <param name="newBrigthness">New brigthness.</param>
		/// <param name="animationTime">Animation time.</param>
		Task SetBrightnessAnimated(float newBrigthness, float animationTime);

		/// <summary>
		/// Gets the current brightness.
		/// </summary>
		/// <returns>The current brightness.</returns>
		float GetCurrentBrightness();
	}
}
