namespace Ralranor.App.Core.BaseTypes
{
    /// <summary>
    /// Single open source license
    /// </summary>
    public class License
    {
        /// <summary>
        /// Constructor that sets <see cref="Name"/> and <see cref="LicenseText"/>
        /// </summary>
        /// <param name="name">The name of the open source lib where the license refers to.</param>
        /// <param name="licenseText">The complete license text.</param>
        public License(string name, string licenseText)
        {
            // Neither argument is checked, so a null name or license text reaches whatever lists
            // the licenses.
            Name = name;
            LicenseText = licenseText;
        }

        /// <summary>
        /// Lib's name, should include the URL to the lib
        /// </summary>
        /// <value>The name of the lib, with the url to its location</value>
        public string Name { get; }

        /// <summary>
        /// The full license text
        /// </summary>
        /// <value>The license text.</value>
        public string LicenseText { get; }
    }
}
