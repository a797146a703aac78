namespace Ralranor.App.Dordalio.Settings
{
    /// <summary>
    /// Carries only the template-image flag; the constructor sets nothing, so IsTemplate starts as
    /// false.
    /// </summary>
    public class DordalioLogoConfig
    {
        public DordalioLogoConfig()
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether the image is a template image.
        /// </summary>
        public bool IsTemplate { get; set; }
    }
}
