/*
 * Wraps the native AppProtector.dll license library for several installer products.
 * InitAppProtectorModule reads the product's install folder from the registry and adds it to the
 * DLL search path. It then calls the native Initialize and compares the library's checksum string
 * with a stored value. The module counts as initialized only if all three checks pass.
 * IsModuleLicensed runs that setup only until it succeeds, then checks the key and falls back to
 * the remaining trial days. The other public methods redo the setup on every call and check a key
 * for each sub-product. All state lives in static fields shared by every call, and exceptions are
 * shown in a message box and turned into false or null.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Runtime.InteropServices;
using System.Security;

namespace AppProtector
{
	/// <summary>
	/// Holds the character set choice as a compile-time constant, set to Unicode here.
	/// </summary>
	public class LibraryCharSet
	{
		// CharSet.Ansi or CharSet.Unicode
		public const CharSet mCharSet = CharSet.Unicode;
	}

    public enum VisualInstallerLicense : uint
	{ 
		enVisualInstallerPersonal		= 0x01, 
		enVisualInstallerCommercial		= 0x02,
        enVisualInstallerMaintenance	= 0x03
	}

    public enum PrintingCostsMonitorLicense : uint
    {
        enPrintingCostsMonitorPersonal		= 0x01,
        enPrintingCostsMonitorCommercial	= 0x02,
        enPrintingCostsMonitorMaintenance	= 0x03
    }

    public enum DynamicDownloaderLicense : uint
	{ 
		enDynamicDownloaderRegular     = 0x01, 
		enDynamicDownloaderMaintenance = 0x02
	}

    /// <summary>
    /// Codes the native functions return as int; ResultToBool treats only enResOK (0) as success.
    /// </summary>
    public enum ResultCode : uint
	{ 
		enResOK					 = 0x00, 
		enLicensekeyNotFound	 = 0x01,
		enWrongLicense			 = 0x02,
		enInsufficientVersion	 = 0x03,
		enWrongSubproduct		 = 0x04,
		enWrongHwdata			 = 0x05,
		enInitError				 = 0x06,
		enWrongDate				 = 0x07,
		enOutOfMaintenance		 = 0x08,
		enTrialFileNotFound		 = 0x09,
		enTrialInvalidFile		 = 0x0A,
		enTrialInvalidDate		 = 0x0B,
		enShowDialogError		 = 0x0C,
		enWrongChecksum			 = 0x0D,
		enGenerateCreateError	 = 0x0E,
		enGenerateWriteError	 = 0x0F,
		enErrorReturningData	 = 0x10,
        enWrongLicenseData       = 0x11,
        enLicenceFileError       = 0x12
	}

    /// <summary>
    /// Passed by value to the native calls as a uint, so each number must match what the library
    /// expects.
    /// </summary>
    public enum LicenseProduct : uint
	{
		enDynamicDownloader	      = 0x01,
		enInstallDesigner         = 0x02,
		enVisualAndInstaller      = 0x04,
		enAutorunInstaller        = 0x08,
        enRadInstaller            = 0x0A
	}

    /// <summary>
    /// Selects the installer flavour whose key is checked; the per-product methods below query the
    /// first two.
    /// </summary>
    public enum LicenseSubProduct : uint
	{
		enVisualInstallerNSIS			= 0x01,
		enVisualInstallerInnoSetup		= 0x02,
        enDynamicDownloaderFiles        = 0x03,
        enDynamicDownloaderProjects     = 0x04
	}

    /// <summary>
    /// Selects which value ReadProductData copies into its output buffer.
    /// </summary>
    public enum LicenseData : uint
	{
		enDynamicDownloaderMaxProjects	  = 0x01,
        enDynamicDownloaderMaxUsers       = 0x02,
        enPrintingCostsMonitorMaxPrinters = 0x03,
        enPrintingCostsMonitorMaxUsers    = 0x04
	}

	/// <summary>
	/// SetDllDirectory adds a folder to the process DLL search path. AppProtector.dll is resolved
	/// on the first call into it, so this must run before Initialize.
	/// </summary>
	internal static class Win32NativeLibraryForAppProtector
	{
		[DllImport("kernel32.dll", CharSet=CharSet.Unicode)]
		public static extern void SetDllDirectory(string lpPathName);
    }

    /// <summary>
    /// Tells the runtime to skip its security stack walk on each native call made from this class.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public class AppProtectorInterface
	{
        // CharSet.Ansi or CharSet.Unicode
        public const CharSet mCharSet = CharSet.Unicode;

		// status global variable
		private static bool mModuleInitializedOK = false;
        /// <summary>
        /// Starts true, then is overwritten by InitAppProtectorModule and again by IsModuleLicensed
        /// once a key or trial result is known.
        /// </summary>
        private static bool mRunningInTrialMode = true;
        /// <summary>
        /// Keeps 30 until IsModuleLicensed stores the value returned by IsTrialModePeriod.
        /// </summary>
        private static int  mTrialModeRemainingDays = 30;
        /// <summary>
        /// Holds the registry path with a trailing backslash. It is null or empty when the registry
        /// read fails, and that value is still passed to SetDllDirectory.
        /// </summary>
        private static string mInstallPath = null;
        /// <summary>
        /// Compared verbatim with the string GetLibraryChecksum writes. Any difference leaves the
        /// module uninitialized even when Initialize succeeds.
        /// </summary>
        private static string mLibraryCRC = "133227227163231225235205201235225231095203219219097133227227163231225235205201235225231095203219219193237223169213209223205203091067233095067231095067225095075103099099101";

		//*************************************************************************
		// Return bool
		//*************************************************************************
		private static bool ResultToBool(int code)
		{
			// Any nonzero code, including values outside ResultCode, maps to false.
			return (code == (int)ResultCode.enResOK) ? true : false;
		}

		//*************************************************************************
		// Return bool
		//*************************************************************************
		private static bool Is64Bit() // test for 64 bit OS
		{
            // IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one.
            return IntPtr.Size == 8;
		}

		//*************************************************************************
		// Return string
		//*************************************************************************
		private static string GetSubkeyPath(string key)
		{
			if (Is64Bit()) 
				return String.Format(@"Wow6432Node\{0}", key); // you must give the keyname without any backslashes on both ends
			else
				return key;
		}

        //*************************************************************************
        // Read path from registry
        //*************************************************************************
        private static string ReadPathFromRegistry(string productName)
		{
            // Stays null when the product subkey is missing, which leads to the warning below.
            string value = null;
			try
			{
				// Only the last OpenSubKey result is null-checked. A missing SOFTWARE or vendor
				// key makes the next chained call throw, which reaches the catch and returns an
				// empty string.
				Microsoft.Win32.RegistryKey theSubkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE").OpenSubKey(GetSubkeyPath("unSigned")).OpenSubKey(productName);
				// A missing "Path" value makes GetValue return null, so ToString throws and the
				// catch handles it.
				if (theSubkey != null)
					value = theSubkey.GetValue("Path").ToString();
				// Shows a warning but still returns the null or empty value, so the caller goes on
				// with it.
				if (string.IsNullOrEmpty(value))
				{
					MessageBox.Show("Cannot read installation path from registry!" + "\n" + "Please reinstall " + productName + " or contact support!", productName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
                else
                {
                    // Appends a separator, then collapses doubled backslashes. For example,
                    // "C:\App" becomes "C:\App\", while "C:\App\" first becomes "C:\App\\" and
                    // then "C:\App\" again.
                    value += "\\";
                    value = value.Replace(@"\\", @"\");
                }
            }
			catch (Exception ex)
			{
				MessageBox.Show("Exception in AppProtectorInterface.ReadPathFromRegistry():" + "\n\n" + ex.Message, productName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // An exception yields an empty string, whereas a missing key or value yields null.
                return string.Empty;
			}

            return value;
		}

        /// <summary>
        /// Two separate try blocks let a failure while setting the DLL folder still be followed by
        /// an attempt to initialize. The return value and mModuleInitializedOK always agree.
        /// </summary>
        private static bool InitAppProtectorModule(string productName, LicenseProduct licenseProduct, string version, string releaseDate)
		{
			try
			{
				// read path to application from registry
                mInstallPath = ReadPathFromRegistry(productName);

				// set dll directory 
                Win32NativeLibraryForAppProtector.SetDllDirectory(mInstallPath);
			}
			catch (Exception ex)
			{
                MessageBox.Show("Exception in AppProtectorInterface.InitAppProtectorModule[SetDllDirectory('" + mInstallPath + "')):" + "\n\n" + ex.Message, productName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}			
		
			try
			{
                // Initialize must come before GetLibraryChecksum. The release date is trimmed
                // here, so callers may pass it untrimmed.
                bool bInitOK = ResultToBool(Initialize(productName, licenseProduct, version, releaseDate.Trim()));
                // The native side writes the checksum into this buffer, which holds up to 512
                // characters.
                StringBuilder sbChecksum = new StringBuilder(512);
                bool bChecksumOK = ResultToBool(GetLibraryChecksum(sbChecksum));

                // For example, if Initialize and the checksum call both return 0 but the strings
                // differ, the result is still false.
                mModuleInitializedOK = bInitOK && bChecksumOK && (sbChecksum.ToString() == mLibraryCRC);
                // Mirrors the init result for now; IsModuleLicensed replaces it after checking the
                // key.
                mRunningInTrialMode = mModuleInitializedOK;
            }
			catch (Exception ex)
			{
                MessageBox.Show("Exception in AppProtectorInterface.InitAppProtectorModule():" + "\n\n" + ex.Message, productName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				// mRunningInTrialMode keeps whatever value it had before the exception.
				mModuleInitializedOK = false;
			}

            return mModuleInitializedOK;
		}

		/// <summary>
		/// Returns true for a valid key, or for an invalid key while trial days remain.
		/// Initialization is retried on each call until it succeeds once, and after that it is
		/// skipped.
		/// </summary>
		public static Boolean IsModuleLicensed(string productName, LicenseProduct licenseProduct, LicenseSubProduct licenseSubProduct, string version, string releaseDate)
		{
			Boolean bValidLicenseKey = false;

			try
			{
                if (!mModuleInitializedOK)
                    mModuleInitializedOK = InitAppProtectorModule(productName, licenseProduct, version, releaseDate.Trim());

				if (mModuleInitializedOK)
				{
                    bool bReturnVal = ResultToBool(IsLicenseKeyValid(licenseProduct, licenseSubProduct, version, releaseDate.Trim()));

					if (bReturnVal)
					{
						bValidLicenseKey = bReturnVal;
                        mRunningInTrialMode = false;
					}
					else
					{
                        // The assignment stores the day count in the static field before
                        // comparing. For example, 5 gives true, while 0 or a negative value gives
                        // false.
                        if ((mTrialModeRemainingDays = IsTrialModePeriod(licenseProduct)) > 0)
							bValidLicenseKey = true;
						else
							bValidLicenseKey = false;
                        // Leaves the trial flag true only while the trial is still running.
                        mRunningInTrialMode = bValidLicenseKey;
                    }
				}
				else
				{
					bValidLicenseKey = false;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("Exception in AppProtectorInterface.IsModuleLicensed():" + "\n\n" + ex.Message, productName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				bValidLicenseKey = false;
			}

			return bValidLicenseKey;
		}

        /// <summary>
        /// message is a composite format string where {0} receives the product label and {1} the
        /// remaining days. Null comes back when setup fails, when the key is valid, when the trial
        /// is over or on exception.
        /// </summary>
        public static string TrialModeMessage(string productName, LicenseProduct licenseProduct, LicenseSubProduct licenseSubProduct, string version, string message, string releaseDate)
		{
			try
			{
                // Unlike IsModuleLicensed, this re-runs the full setup on every call.
                if (InitAppProtectorModule(productName, licenseProduct, version, releaseDate.Trim()))
				{
                    bool bReturnVal = ResultToBool(IsLicenseKeyValid(licenseProduct, licenseSubProduct, version, releaseDate.Trim()));
					
					if (!bReturnVal)
					{
						int iDaysCount = IsTrialModePeriod(licenseProduct);
						if (iDaysCount > 0)
						{
							string productWithProjectType = productName;
							// The three installer products get a project-type suffix. NSIS gets
							// the NSIS label and every other sub-product gets the Inno Setup
							// label, while other products keep the plain name.
							switch(licenseProduct)
							{
								case LicenseProduct.enVisualAndInstaller:
								case LicenseProduct.enRadInstaller:
								case LicenseProduct.enInstallDesigner:
									if (licenseSubProduct == LicenseSubProduct.enVisualInstallerNSIS)
										productWithProjectType = productName + " - NSIS Project";
									else
										productWithProjectType = productName + " - Inno Setup Project";
									break;
							}

							return String.Format(message, productWithProjectType, iDaysCount);
						}
						else
						{
							return null;
						}
					}
					else
					{
						// A valid key means there is no trial text to show.
						return null;
					}
				}
				else
				{
					return null;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("Exception in AppProtectorInterface.TrialModeMessage():" + "\n\n" + ex.Message, productName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return null;
			}
		}

        /// <summary>
        /// The native dialog opens only after setup succeeds; otherwise nothing is shown.
        /// </summary>
        public static void ShowLicenseInformation(string productName, LicenseProduct licenseProduct, string version, string releaseDate)
		{
			try
			{
                if (InitAppProtectorModule(productName, licenseProduct, version, releaseDate.Trim()))
				{
					// show dialog
					ShowLicenseDialog();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("Exception in AppProtectorInterface.ShowLicenseInformation():" + "\n\n" + ex.Message, productName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

        /// <summary>
        /// Checks both the NSIS and Inno Setup keys and returns true if either is valid. The trial
        /// period is not consulted.
        /// </summary>
        public static Boolean IsVisualInstallerProductLicensed(string productName, string version, string releaseDate)
		{
			Boolean bValidLicenseKey1 = false;
			Boolean bValidLicenseKey2 = false;

			try
			{
                if (InitAppProtectorModule(productName, LicenseProduct.enVisualAndInstaller, version, releaseDate))
				{
					// don't work in the trial mode
                    bValidLicenseKey1 = ResultToBool(IsLicenseKeyValid(LicenseProduct.enVisualAndInstaller, LicenseSubProduct.enVisualInstallerNSIS, version, releaseDate.Trim()));
                    bValidLicenseKey2 = ResultToBool(IsLicenseKeyValid(LicenseProduct.enVisualAndInstaller, LicenseSubProduct.enVisualInstallerInnoSetup, version, releaseDate.Trim()));

                    return (bValidLicenseKey1 || bValidLicenseKey2);
				}
                return false;
			}
			catch (Exception ex)
			{
				MessageBox.Show("Exception in AppProtectorInterface.IsVisualInstallerProductLicensed():" + "\n\n" + ex.Message, productName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}

        /// <summary>
        /// Like the check above, but it reports each sub-product through the out flags, which are
        /// assigned on every path.
        /// </summary>
        public static Boolean GetVisualInstallerProductLicensedDetails(string productName, string version, string releaseDate, out bool oNSIS, out bool oInnoSetup)
		{
            try
			{
                if (InitAppProtectorModule(productName, LicenseProduct.enVisualAndInstaller, version, releaseDate))
				{
					// don't work in the trial mode
                    oNSIS = ResultToBool(IsLicenseKeyValid(LicenseProduct.enVisualAndInstaller, LicenseSubProduct.enVisualInstallerNSIS, version, releaseDate.Trim()));
                    oInnoSetup = ResultToBool(IsLicenseKeyValid(LicenseProduct.enVisualAndInstaller, LicenseSubProduct.enVisualInstallerInnoSetup, version, releaseDate.Trim()));

                    return (oNSIS || oInnoSetup);
				}
                oNSIS = false;
                oInnoSetup = false;
                return false;
			}
			catch (Exception ex)
			{
				MessageBox.Show("Exception in AppProtectorInterface.GetVisualInstallerProductLicensedDetails():" + "\n\n" + ex.Message, productName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                oNSIS = false;
                oInnoSetup = false;
                return false;
			}
		}

        /// <summary>
        /// Same two-key check as the Visual &amp; Installer variant, applied to enRadInstaller.
        /// </summary>
        public static Boolean IsRADInstallerProductLicensed(string productName, string version, string releaseDate)
        {
            Boolean bValidLicenseKey1 = false;
            Boolean bValidLicenseKey2 = false;

            try
            {
                if (InitAppProtectorModule(productName, LicenseProduct.enRadInstaller, version, releaseDate))
                {
                    // don't work in the trial mode
                    bValidLicenseKey1 = ResultToBool(IsLicenseKeyValid(LicenseProduct.enRadInstaller, LicenseSubProduct.enVisualInstallerNSIS, version, releaseDate.Trim()));
                    bValidLicenseKey2 = ResultToBool(IsLicenseKeyValid(LicenseProduct.enRadInstaller, LicenseSubProduct.enVisualInstallerInnoSetup, version, releaseDate.Trim()));

                    return (bValidLicenseKey1 || bValidLicenseKey2);
                }
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in AppProtectorInterface.IsRADInstallerProductLicensed():" + "\n\n" + ex.Message, productName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Per-sub-product flags for enRadInstaller, set to false whenever setup fails or throws.
        /// </summary>
        public static Boolean GetRADlInstallerProductLicensedDetails(string productName, string version, string releaseDate, out bool oNSIS, out bool oInnoSetup)
        {
            try
            {
                if (InitAppProtectorModule(productName, LicenseProduct.enRadInstaller, version, releaseDate))
                {
                    // don't work in the trial mode
                    oNSIS = ResultToBool(IsLicenseKeyValid(LicenseProduct.enRadInstaller, LicenseSubProduct.enVisualInstallerNSIS, version, releaseDate.Trim()));
                    oInnoSetup = ResultToBool(IsLicenseKeyValid(LicenseProduct.enRadInstaller, LicenseSubProduct.enVisualInstallerInnoSetup, version, releaseDate.Trim()));

                    return (oNSIS || oInnoSetup);
                }
                oNSIS = false;
                oInnoSetup = false;
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in AppProtectorInterface.GetRADlInstallerProductLicensedDetails():" + "\n\n" + ex.Message, productName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                oNSIS = false;
                oInnoSetup = false;
                return false;
            }
        }

        /// <summary>
        /// Same two-key check, applied to enInstallDesigner.
        /// </summary>
        public static Boolean IsInstallDesignerProductLicensed(string productName, string version, string releaseDate)
        {
            Boolean bValidLicenseKey1 = false;
            Boolean bValidLicenseKey2 = false;

            try
            {
                if (InitAppProtectorModule(productName, LicenseProduct.enInstallDesigner, version, releaseDate))
                {
                    // don't work in the trial mode
                    bValidLicenseKey1 = ResultToBool(IsLicenseKeyValid(LicenseProduct.enInstallDesigner, LicenseSubProduct.enVisualInstallerNSIS, version, releaseDate.Trim()));
                    bValidLicenseKey2 = ResultToBool(IsLicenseKeyValid(LicenseProduct.enInstallDesigner, LicenseSubProduct.enVisualInstallerInnoSetup, version, releaseDate.Trim()));

                    return (bValidLicenseKey1 || bValidLicenseKey2);
                }
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in AppProtectorInterface.IsInstallDesignerProductLicensed():" + "\n\n" + ex.Message, productName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Per-sub-product flags for enInstallDesigner, set to false whenever setup fails or
        /// throws.
        /// </summary>
        public static Boolean GetInstallDesignerProductLicensedDetails(string productName, string version, string releaseDate, out bool oNSIS, out bool oInnoSetup)
		{
			try
			{
                if (InitAppProtectorModule(productName, LicenseProduct.enInstallDesigner, version, releaseDate))
				{
					// don't work in the trial mode
					oNSIS = ResultToBool(IsLicenseKeyValid(LicenseProduct.enInstallDesigner, LicenseSubProduct.enVisualInstallerNSIS, version, releaseDate.Trim()));
					oInnoSetup = ResultToBool(IsLicenseKeyValid(LicenseProduct.enInstallDesigner, LicenseSubProduct.enVisualInstallerInnoSetup, version, releaseDate.Trim()));

					return (oNSIS || oInnoSetup);
				}
				oNSIS = false;
				oInnoSetup = false;
				return false;
			}
			catch (Exception ex)
			{
                MessageBox.Show("Exception in AppProtectorInterface.GetInstallDesignerProductLicensedDetails():" + "\n\n" + ex.Message, productName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				oNSIS = false;
				oInnoSetup = false;
				return false;
			}
		}

		#region Importing from AppProtector.dll

		/// <summary>
		/// All imports use StdCall with UTF-16 strings, and enum arguments are passed as their uint
		/// values.
		/// </summary>
		[DllImport("AppProtector.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
		private static extern int Initialize(string productName, LicenseProduct licenseProduct, string version, string releaseDate);

        /// <summary>
        /// Fills the caller's StringBuilder, whose capacity bounds how many characters can come
        /// back.
        /// </summary>
        [DllImport("AppProtector.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        private static extern int GetLibraryChecksum(StringBuilder oChecksum);

        [DllImport("AppProtector.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
		private static extern int ShowLicenseDialog();

        [DllImport("AppProtector.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        private static extern int IsLicenseKeyValid(LicenseProduct licenseProduct, LicenseSubProduct licenseSubProduct, string version, string releaseDate);

        [DllImport("AppProtector.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        private static extern int IsMaintenancePeriod(LicenseProduct licenseProduct, LicenseSubProduct licenseSubProduct, string version);
        
        /// <summary>
        /// Returns the remaining trial days as an int; callers treat only values above zero as an
        /// active trial.
        /// </summary>
        [DllImport("AppProtector.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        private static extern int IsTrialModePeriod(LicenseProduct licenseProduct);

        /// <summary>
        /// Writes the value selected by licenseData into oReturnData and returns a ResultCode as
        /// int.
        /// </summary>
        [DllImport("AppProtector.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        private static extern int ReadProductData(LicenseProduct licenseProduct, LicenseData licenseData, StringBuilder oReturnData);

        #endregion
    }
}
