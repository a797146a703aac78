namespace Ralranor.App.Core.Contracts
{
    using Api.Core.Contracts;

    /// <summary>
    /// TableEntry for the Settings of user
    /// </summary>
    public class SettingDbEntry : IKeyValueDatabaseEntry
    {
        /// <summary>
        /// True, if the setting is (currently) used
        /// </summary>
        /// <value>The is used.</value>
        public bool IsUsed { get; set; }

        /// <summary>
        /// Value of the setting
        /// </summary>
        /// <value>The value.</value>
        public string Value { get; set; }

        /// <summary>
        /// Id of the setting
        /// </summary>
        /// <value>The id.</value>
        public string Id { get; set; }
    }
}
