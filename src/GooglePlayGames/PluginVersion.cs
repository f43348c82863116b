namespace GooglePlayGames
{
    /// <summary>
    /// Plugin version
    /// </summary>
	public class PluginVersion
	{
        /// <summary>
        /// The version numeric version. Typically YYMMNN where
        /// NN is the incremental release in that month.
        /// </summary>
        public const int VersionInt = 2321;

        /// <summary>
        /// The version of the plugin as a string.
        /// </summary>
        public const string VersionString = "0.9.11";

        /// <summary>
        /// The minimum GMS core version code.
        /// </summary>
        public const long MinGmsCoreVersionCode = 6111000;
	}
}
