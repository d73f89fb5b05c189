/*
 * Constant strings for the product name, trial messages, online addresses and version numbers,
 * shared across the application.
 */
using System.Windows.Forms;

namespace InstallDesigner
{
    #region Info Classes

    public static class EvaluationInfo
    {
        public const string coInstallDesigner = "Install Designer";

        /// <summary>
        /// Used verbatim as a release-date argument.
        /// </summary>
        public const string coReleaseDate = "103099103105093099113093103099067103105119109117119109117";

        public const string trialExpirationString = "Trial version has expired, please purchase license.key to continue using Install Designer! ";

        /// <summary>
        /// {0} receives the product label and {1} the remaining days, matching the String.Format
        /// arguments in TrialModeMessage.
        /// </summary>
        public const string trialRunningString = "{0} (v1.0.1.11) is running in Trial mode. This mode will end in {1} days, then you will have to purchase license.key! ";

        public const string trialVisitWebsite = "Visit http://www.setup-builder.example/ for more information. ";
    }

    public static class OnlineInfo
    {
        public const string coWebsite = "http://www.setup-builder.example/";

        public const string coOnlinePath = "http://www.setup-builder.example/";

		public const string coXmlVersion = "version.xml";

		public const string coEmail = "customers@vendor.example";

        public const string coUnsignedWeb = "http://www.vendor.example/";
    }

    public static class VersionInfo
    {
		public const string packageVersion = "1.0";

        public const string innerVersion = "1.11";

        public const string assemblyVersion = "1.0.1.11";

        public const string versionString = "v1.0.1.11";
    }

    #endregion
}
