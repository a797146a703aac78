namespace Ralranor.App.Common.Theme
{
    /// <summary>
    /// The map's look in night mode; like <see cref="MapViewLightStyle"/>, an empty JSON array: no
    /// rules, so the map keeps its default look.
    /// </summary>
    public static class MapViewDarkStyle
    {
        /// <summary>
        /// color scheme and appearance 
        /// Can be generated here : https://mapstyle.withgoogle.com
        /// </summary>
        public static string Style => "[]";
    }
}
