/*
 * Checks downloaded version information for the application and for the NSIS and Inno Setup tools,
 * and tells the user what it found. The two-argument constructor reads the installed tool versions
 * from the local machine registry, then hands this instance to a VersionDownloader, which the
 * public action methods drive. Invoke unpacks a result array into OnGetLatestVersionFinished. That
 * method compares each downloaded version with the stored one, fills the placeholder tokens in the
 * downloaded message text and shows the dialogs.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Data;
using System.Diagnostics;
using AppProtector;
using Microsoft.Win32;

namespace InstallDesigner
{
    internal class ApplicationUpdater
    {
        #region Private

        /// <summary>
        /// Set by both constructors with this instance passed in; Stop, CheckForUpdate and the Show
        /// methods only forward to it.
        /// </summary>
        private VersionDownloader versionDownloader;
        /// <summary>
        /// Version of the running application, compared with the downloaded one and written into
        /// %CURRENT_VERSION%; only the two-argument constructor sets it.
        /// </summary>
        private Version currentVersion = null;
        private Version innoSetupVersion = null;
        private Version nsisVersion = null;

        /// <summary>
        /// Placeholder tokens searched for in downloaded message text; with a tool prefix in front
        /// they form the tool tokens, e.g. %NSIS_ plus %NAME% gives %NSIS_%NAME%.
        /// </summary>
        private string varName = "%NAME%";
        private string varDetail = "%DETAIL%";
        private string varPurchase = "%PURCHASE%";
        private string varLatestVersion = "%LATEST_VERSION%";
        private string varCurrentVersion = "%CURRENT_VERSION%";
        private string varDate = "%DATE%";
        private string varURL = "%URL%";
        private string varInstaller = "%INSTALLER%";
        private string varEmail = "%EMAIL%";

        //==========

        private string prefixNSIS = "%NSIS_";
        private string nameNSIS = "NSIS";

        //==========

        private string prefixInnoSetup = "%INNO_";
        private string nameInnoSetup = "Inno Setup";

        #endregion


        #region Constructor

        /// <summary>
        /// Reads both tool versions before creating the downloader, so they are set before it
        /// exists.
        /// </summary>
        public ApplicationUpdater(
            String xmlUrl,
            Version actualVersion)
        {
            currentVersion = actualVersion;

            innoSetupVersion = LoadInnoSetupVersion();

            nsisVersion = LoadNsisVersion();

            versionDownloader = new VersionDownloader(this, xmlUrl);
        }
        public ApplicationUpdater()
        {
            versionDownloader = new VersionDownloader(this);
        }

        #endregion


        #region LoadVersion

        private Version LoadNsisVersion()
        {
            try
            {
                RegistryKey software = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE");

                RegistryKey registryKey = software.OpenSubKey("NSIS");

                if (registryKey != null)
                {
                    int VersionMajor = 0;
                    int VersionMinor = 0;
                    int VersionBuild = 0;
                    int VersionRevision = 0;

                    // An empty value leaves its part at 0, e.g. major 3, minor 8 and empty build
                    // and revision give 3.8.0.0.
                    string x = registryKey.GetValue("VersionMajor").ToString();

                    if (!string.IsNullOrEmpty(x))
                        VersionMajor = int.Parse(x);

                    x = registryKey.GetValue("VersionMinor").ToString();

                    if (!string.IsNullOrEmpty(x))
                        VersionMinor = int.Parse(x);

                    x = registryKey.GetValue("VersionBuild").ToString();

                    if (!string.IsNullOrEmpty(x))
                        VersionBuild = int.Parse(x);

                    x = registryKey.GetValue("VersionRevision").ToString();

                    if (!string.IsNullOrEmpty(x))
                        VersionRevision = int.Parse(x);

                    Version version = new Version(VersionMajor, VersionMinor, VersionBuild, VersionRevision);

                    return version;
                }

                return null;
            }
            catch (Exception)
            {
                // Unlike the null for an absent key, this value still compares, and it is lower
                // than any downloaded version with a nonzero part.
                return new Version(0, 0, 0, 0);
            }
        }

        private Version LoadInnoSetupVersion()
        {
            try
            {
                string versionString = string.Empty;

                RegistryKey software = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE");

                RegistryKey microsoft = software.OpenSubKey("Microsoft");

                RegistryKey windows = microsoft.OpenSubKey("Windows");

                RegistryKey currentversion = windows.OpenSubKey("CurrentVersion");

                RegistryKey uninstall = currentversion.OpenSubKey("Uninstall");

                RegistryKey registryKey = uninstall.OpenSubKey("Inno Setup 6_is1");

                if (registryKey != null)
                {
                    versionString = registryKey.GetValue("DisplayVersion").ToString();

                    if (!string.IsNullOrEmpty(versionString))
                    {
                        // Appends a fourth part before parsing: a DisplayVersion of 6.2.2 becomes
                        // 6.2.2.0. A four-part value would gain a fifth, which the Version
                        // constructor rejects by throwing, so the catch returns 0.0.0.0.
                        versionString += ".0";

                        Version version = new Version(versionString);

                        return version;
                    }
                }

                return null;
            }
            catch (Exception)
            {
                return new Version(0, 0, 0, 0);
            }
        }

        #endregion


        #region Message

        /// <summary>
        /// Handles the application check, then NSIS, then Inno Setup, each in its own try so a
        /// failure in one does not skip the next. withResultBool must unbox to a bool; when it is
        /// false no dialog is shown and no URL opened, and the result is false. Returns true only
        /// when a newer application version was found and the user chose Yes.
        /// </summary>
        public bool OnGetLatestVersionFinished(
            object withResultBool,
            DownloadInfo downloadInfo,
            DownloadInfo downloadInfoInnoSetup,
            DownloadInfo downloadInfoNsis)
        {
            Boolean withResult = (Boolean)withResultBool;

            bool shouldUpdateNow = false;

            try
            {
                // A missing version, an error flag or an empty installer name counts as a failed
                // lookup; a null installer throws here and is reported by the catch below.
                if (downloadInfo.version == null || downloadInfo.isError || downloadInfo.installer.Length == 0)
                {
                    // EXCEPTION 
                    if (withResult == true)
                    {
                        MessageBox.Show(
                            "Error while looking for the newest version!",
                            "Install Designer",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }
                }
                else
                {
                    if (currentVersion.CompareTo(downloadInfo.version) >= 0)
                    {
                        if (withResult == true)
                        {
                            MessageBox.Show(
                                String.Format("{0} is up to date.", "Install Designer"),
                                "Install Designer",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                        }
                    }
                    else
                    {
                        // Built before the withResult check, so malformed message text throws even
                        // for a silent check and lands in the catch.
                        string message = ReplaceVIVariables(downloadInfo, downloadInfo.text);

                        if (withResult == true)
                        {
                            DialogResult dialogResult = MessageBox.Show(
                                // text 
                                message,
                                // title 
                                "Install Designer",
                                // buttons
                                MessageBoxButtons.YesNoCancel,
                                // icon 
                                MessageBoxIcon.Information);

                            // Yes asks the caller to update now through the return value; No opens
                            // the download URL with the shell; Cancel or closing the box does
                            // nothing.
                            switch (dialogResult)
                            {
                                case DialogResult.Yes:
                                    shouldUpdateNow = true;
                                    break;
                                case DialogResult.No:
                                    Process.Start(downloadInfo.url);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                if (withResult == true)
                {
                    MessageBox.Show(exception.Message, "Install Designer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            //==========

            #region NSIS

            try
            {
                // The NSIS check runs only when the licensing module reports the NSIS sub-product
                // as licensed; otherwise it is skipped without a message.
                if (AppProtectorInterface.IsModuleLicensed(
                    "Install Designer",
                        LicenseProduct.enInstallDesigner,
                        LicenseSubProduct.enVisualInstallerNSIS,
                        "1.0.1.11",
                        "YOUR_LICENSE_KEY"))
                {
                    if (downloadInfoNsis.version == null || downloadInfoNsis.isError)
                    {
                        // EXCEPTION 
                        if (withResult == true)
                        {
                            MessageBox.Show(
                                "Error while looking for the NSIS details!",
                                "Install Designer - " + nameNSIS,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        if (nsisVersion.CompareTo(downloadInfoNsis.version) >= 0)
                        {
                            if (withResult == true)
                            {
                                MessageBox.Show(
                                    String.Format("{0} is up to date.", nameNSIS),
                                    "Install Designer - " + nameNSIS,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                            }
                        }
                        else
                        {
                            // Prefixed tokens are filled first because ReplaceVIVariables replaces
                            // plain %NAME% wherever it appears, including inside %NSIS_%NAME%,
                            // which would leave %NSIS_ behind.
                            string message = ReplaceVariables(false, prefixNSIS, downloadInfoNsis, downloadInfoNsis.text);

                            message = ReplaceVIVariables(downloadInfo, message);

                            //===========

                            if (withResult == true)
                            {
                                DialogResult dialogResult = MessageBox.Show(
                                    // text 
                                    message,
                                    // title 
                                    "Install Designer - " + nameNSIS,
                                    // buttons
                                    MessageBoxButtons.OKCancel,
                                    // icon 
                                    MessageBoxIcon.Information);

                                // OK opens the tool's own URL; unlike the application check,
                                // nothing is reported back to the caller.
                                if (dialogResult == DialogResult.OK)
                                {
                                    Process.Start(downloadInfoNsis.url);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            #endregion

            //==========

            #region InnoSetup
            try
            {
                if (AppProtectorInterface.IsModuleLicensed(
                    "Install Designer",
                    LicenseProduct.enInstallDesigner,
                        LicenseSubProduct.enVisualInstallerInnoSetup,
                        "1.0.1.11",
                        "YOUR_LICENSE_KEY"))
                {
                    if (downloadInfoInnoSetup.version == null || downloadInfoInnoSetup.isError)
                    {
                        // EXCEPTION 
                        if (withResult == true)
                        {
                            MessageBox.Show(
                                "Error while looking for the Inno Setup details!",
                                "Install Designer - " + nameInnoSetup,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        if (innoSetupVersion.CompareTo(downloadInfoInnoSetup.version) >= 0)
                        {
                            if (withResult == true)
                            {
                                MessageBox.Show(
                                    String.Format("{0} is up to date.", nameInnoSetup),
                                    "Install Designer - " + nameInnoSetup,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                            }
                        }
                        else
                        {
                            // Same order as for NSIS, with the Inno Setup name and installed
                            // version.
                            string message = ReplaceVariables(true, prefixInnoSetup, downloadInfoInnoSetup, downloadInfoInnoSetup.text);

                            message = ReplaceVIVariables(downloadInfo, message);

                            //===========

                            if (withResult == true)
                            {
                                DialogResult dialogResult = MessageBox.Show(
                                    // text 
                                    message,
                                    // title 
                                    "Install Designer - " + nameInnoSetup,
                                    // buttons
                                    MessageBoxButtons.OKCancel,
                                    // icon 
                                    MessageBoxIcon.Information);

                                if (dialogResult == DialogResult.OK)
                                {
                                    Process.Start(downloadInfoInnoSetup.url);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            #endregion

            // Reflects only the application check; the tool checks never change it.
            return shouldUpdateNow;
        }

        /// <summary>
        /// Fills the plain tokens from the application's download info, then turns line-break
        /// markers into real newlines. Used for the application message and again on each tool
        /// message after its prefixed tokens are filled.
        /// </summary>
        private string ReplaceVIVariables(DownloadInfo downloadInfo, string message)
        {
            message = message.Replace(varName, "Install Designer");
            message = message.Replace(varCurrentVersion, currentVersion.ToString());
            message = message.Replace(varDetail, downloadInfo.detail);
            message = message.Replace(varLatestVersion, downloadInfo.version.ToString());

            string purchaseMessage = string.Empty;
            // The licensing module decides the note from the new version and its release value;
            // with no release value the token is simply removed.
            if (!string.IsNullOrEmpty(downloadInfo.release))
            {
                if (AppProtectorInterface.IsInstallDesignerProductLicensed("Install Designer", downloadInfo.version.ToString(), downloadInfo.release))
                {
                    purchaseMessage = "\r\n\r\nYour License.key is valid for new version (You can use it without any restrictions).";
                }
                else
                {
                    purchaseMessage = "\r\n\r\nYour License.key is out of Maintenance Period! You have to purchase new license (Maintenance renewal or Personal license) to use new version!";
                }
            }
            message = message.Replace(varPurchase, purchaseMessage);

            message = message.Replace(varDate, downloadInfo.date.ToShortDateString());
            message = message.Replace(varURL, downloadInfo.url);
            message = message.Replace(varInstaller, downloadInfo.installer);
            message = message.Replace(varEmail, downloadInfo.email);

            // Line breaks arrive as <br> or as the literal two characters backslash and n; both
            // become the format item {0}, and a literal backslash-r before it is dropped. E.g.
            // Hi\r\nThere becomes Hi\r{0}There, then Hi{0}There, and String.Format puts
            // Environment.NewLine in place of {0}.
            message = message.Replace("<br>", "{0}");
            message = message.Replace("\\n", "{0}");
            message = message.Replace("\\r{0}", "{0}");
            // Any other brace in the text is read as format syntax, so a lone { or } makes
            // String.Format throw a FormatException.
            return String.Format(message, Environment.NewLine);
        }

        /// <summary>
        /// Same substitution as ReplaceVIVariables for tokens starting with prefix. isInnoSetup
        /// chooses the tool name and installed version, and the other values come from the tool's
        /// own download info. There is no purchase token.
        /// </summary>
        private string ReplaceVariables(
            bool isInnoSetup,
            string prefix,
            DownloadInfo downloadInfo,
            string message)
        {
            if (isInnoSetup)
            {
                message = message.Replace(prefix + varName, nameInnoSetup);
                message = message.Replace(prefix + varCurrentVersion, innoSetupVersion.ToString());
            }
            else
            {
                message = message.Replace(prefix + varName, nameNSIS);
                message = message.Replace(prefix + varCurrentVersion, nsisVersion.ToString());
            }

            //===========

            message = message.Replace(prefix + varDetail, downloadInfo.detail);
            message = message.Replace(prefix + varLatestVersion, downloadInfo.version.ToString());
            message = message.Replace(prefix + varDate, downloadInfo.date.ToShortDateString());
            message = message.Replace(prefix + varURL, downloadInfo.url);
            message = message.Replace(prefix + varInstaller, downloadInfo.installer);
            message = message.Replace(prefix + varEmail, downloadInfo.email);
            //===========

            message = message.Replace("<br>", "{0}");
            message = message.Replace("\\n", "{0}");
            message = message.Replace("\\r{0}", "{0}");
            return string.Format(message, Environment.NewLine);
        }

        #endregion


        #region Actions
        public void Stop()
        {
            versionDownloader.StopThread();
        }

        /// <summary>
        /// Passes withResult on to the downloader's lookup.
        /// </summary>
        public void CheckForUpdate(Boolean withResult)
        {
            versionDownloader.OnGetLatestVersion(withResult);
        }

        public void ShowTipOfTheDay()
        {
            versionDownloader.OnShowTipOfTheDay();
        }

        public void ShowSettingsDialog()
        {
            versionDownloader.OnShowSettingsDialog();
        }

        public void ShowTrialMessage(string trialMessage)
        {
            versionDownloader.OnShowTrialMessage(trialMessage);
        }

        /// <summary>
        /// Calls OnGetLatestVersionFinished with parameters in the order flag, application, Inno
        /// Setup, NSIS; any exception, such as a short array or a flag that is not a bool, yields
        /// false.
        /// </summary>
        public bool Invoke(DelegateGetLatestVersionFinished delegateGetLatestVersionFinished, object[] parameters)
        {
            try
            {
                return OnGetLatestVersionFinished(parameters[0], parameters[1] as DownloadInfo, parameters[2] as DownloadInfo, parameters[3] as DownloadInfo);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool IsInnoSetupAndNsisInstalled()
        {
            return false;
        }

        #endregion
    }
}
