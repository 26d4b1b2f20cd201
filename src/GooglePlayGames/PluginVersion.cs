namespace GooglePlayGames
{
    /// <summary>
    /// Plugin Version information.
    /// </summary>
    public class PluginVersion
    {
        /// <summary>
        /// The version number as an integer.
        /// </summary>
        public const int VersionInt = 2306;

        /// <summary>
        /// The version as a string.
        /// </summary>
        public const string VersionString = "0.9.02";

        /// <summary>
        ///  The minimum version of GmsCore required, based on the SDK used at
        ///  compile time.
        /// </summary>
        public const long MinGmsCoreVersionCode = 4452000;
    }
}
