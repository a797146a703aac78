namespace Ralranor.App.Common.Theme
{
    /// <summary>
    /// The string "[]" is an empty JSON array: no rules, so the map keeps its default look.
    /// </summary>
    public static class MapViewLightStyle
    {
        /// <summary>
        /// color scheme and appearance 
        /// Can be generated here : https://mapstyle.withgoogle.com
        /// </summary>
        public static string Style => "[]";
    }
}
