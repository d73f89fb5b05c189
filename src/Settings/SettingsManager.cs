using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System.IO;

namespace InstallDesigner.Settings
{
    public sealed class SettingsManager
    {
        #region Variables && Constructor 
        /// <summary>
        /// Built once in the static constructor and exposed through Instance; the private
        /// constructor stops any other copy from being made.
        /// </summary>
        private static readonly SettingsManager instance;
        /// <summary>
        /// Defaults are kept as text so one table serves the bool, int and string loaders; a
        /// setting missing from it falls back to "0", "false" or an empty string.
        /// </summary>
        private Dictionary<SettingsValues, string> DefaultValues;

        static SettingsManager()
        {
            instance = new SettingsManager();
            // Empty until ReadPathFromRegistry stores the path it finds.
            mPath = string.Empty;
        }

        private SettingsManager()
        {
            DefaultValues = new Dictionary<SettingsValues, string>();

            // "10" is parsed by int.Parse in LoadInt; the "true" and "false" entries are parsed by
            // bool.Parse in LoadBool.
            DefaultValues.Add(SettingsValues.GridSize, "10");
            DefaultValues.Add(SettingsValues.FillEvents, "true");
            DefaultValues.Add(SettingsValues.ShowTipOfTheDay, "true");
            DefaultValues.Add(SettingsValues.CheckForNewVersion, "true");
            DefaultValues.Add(SettingsValues.ShowGrid, "true");
            DefaultValues.Add(SettingsValues.SnapToGrid, "false");
            DefaultValues.Add(SettingsValues.AllowMultiOpen, "false");
            DefaultValues.Add(SettingsValues.ControlsGlobalVars, "false");
        }
        public static SettingsManager Instance
        {
            get
            {
                return instance;
            }
        }
        #endregion
        #region Variables

        private static string mPath;
        private const string coSubkey = "Install Designer";
        #endregion
        #region Funcions

        #region Save
        public void SaveBool(SettingsPath path, SettingsValues key, bool value)
        {
            try
            {
                // OpenSubKey returns null for a missing key, so a gap earlier in the chain throws
                // NullReferenceException into the empty catch. Only the final Settings key is
                // opened writable.
                RegistryKey rkInstall = Registry.CurrentUser.OpenSubKey("SOFTWARE").OpenSubKey("unSigned")
                    .OpenSubKey(coSubkey).OpenSubKey("Settings", true);

                if (rkInstall != null)
                {
                    //if it's general write it there, otherwise write it to nsis or innosetup
                    if (path == SettingsPath.General)
                    {
                        // Bools are stored as DWORD 1 or 0, which LoadBool reads back through its
                        // "1" and "0" checks.
                        rkInstall.SetValue(key.ToString(), value ? 1 : 0, RegistryValueKind.DWord);
                    }
                    else
                    {
                        // Maps the path to its compiler subkey name; any other path leaves the
                        // name empty.
                        string type = string.Empty;
                        if (path == SettingsPath.Nsis)
                        {
                            type = "NSIS";
                        }
                        else if (path == SettingsPath.InnoSetup)
                        {
                            type = "Inno Setup";
                        }

                        // The compiler subkey must already exist; if it is absent, nothing is
                        // written and no error is raised.
                        RegistryKey specificCompilerRegKey = rkInstall.OpenSubKey(type, true);

                        if (specificCompilerRegKey != null)
                        {
                            specificCompilerRegKey.SetValue(key.ToString(), value ? 1 : 0, RegistryValueKind.DWord);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Same key layout and error handling as SaveBool, but stores the integer itself as a
        /// DWORD.
        /// </summary>
        public void SaveInt(SettingsPath path, SettingsValues key, int value)
        {
            try
            {
                RegistryKey rkInstall = Registry.CurrentUser.OpenSubKey("SOFTWARE").OpenSubKey("unSigned")
                    .OpenSubKey(coSubkey).OpenSubKey("Settings", true);

                if (rkInstall != null)
                {
                    //if it's general write it there, otherwise write it to nsis or innosetup
                    if (path == SettingsPath.General)
                    {
                        // A DWORD holds the int as given, so LoadInt reads it back through
                        // ToString and int.Parse.
                        rkInstall.SetValue(key.ToString(), value, RegistryValueKind.DWord);
                    }
                    else
                    {
                        string type = string.Empty;
                        if (path == SettingsPath.Nsis)
                        {
                            type = "NSIS";
                        }
                        else if (path == SettingsPath.InnoSetup)
                        {
                            type = "Inno Setup";
                        }

                        RegistryKey specificCompilerRegKey = rkInstall.OpenSubKey(type, true);

                        if (specificCompilerRegKey != null)
                        {
                            specificCompilerRegKey.SetValue(key.ToString(), value, RegistryValueKind.DWord);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Stores text as REG_SZ; a null value makes SetValue throw, the catch swallows it, and
        /// nothing is written.
        /// </summary>
        public void SaveString(SettingsPath path, SettingsValues key, string value)
        {
            try
            {
                RegistryKey rkInstall = Registry.CurrentUser.OpenSubKey("SOFTWARE").OpenSubKey("unSigned")
                    .OpenSubKey(coSubkey).OpenSubKey("Settings", true);

                if (rkInstall != null)
                {
                    //if it's general write it there, otherwise write it to nsis or innosetup
                    if (path == SettingsPath.General)
                    {
                        rkInstall.SetValue(key.ToString(), value, RegistryValueKind.String);
                    }
                    else
                    {
                        string type = string.Empty;
                        if (path == SettingsPath.Nsis)
                        {
                            type = "NSIS";
                        }
                        else if (path == SettingsPath.InnoSetup)
                        {
                            type = "Inno Setup";
                        }

                        RegistryKey specificCompilerRegKey = rkInstall.OpenSubKey(type, true);

                        if (specificCompilerRegKey != null)
                        {
                            specificCompilerRegKey.SetValue(key.ToString(), value, RegistryValueKind.String);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion
        #region Load

        //Bool can return false only if path is wrong or if the object value returns false (e.g. if null)
        public bool LoadBool(SettingsPath path, SettingsValues key)
        {
            // Stays empty when the Settings key or the compiler subkey is missing, and that empty
            // value leads to the default below.
            string value = string.Empty;

            try
            {
                // Opened without write access, since this method only reads.
                RegistryKey rkInstall = Registry.CurrentUser.OpenSubKey("SOFTWARE").OpenSubKey("unSigned")
                    .OpenSubKey(coSubkey).OpenSubKey("Settings");

                if (rkInstall != null)
                {
                    //if it's general read it from there, otherwise read it from nsis or innosetup
                    if (path == SettingsPath.General)
                    {
                        // A missing value makes GetValue return null, so ToString throws and the
                        // catch supplies the default text.
                        value = rkInstall.GetValue(key.ToString()).ToString();
                    }
                    else
                    {
                        string type = string.Empty;
                        if (path == SettingsPath.Nsis)
                        {
                            type = "NSIS";
                        }
                        else if (path == SettingsPath.InnoSetup)
                        {
                            type = "Inno Setup";
                        }

                        RegistryKey specificCompilerRegKey = rkInstall.OpenSubKey(type);

                        if (specificCompilerRegKey != null)
                        {
                            value = specificCompilerRegKey.GetValue(key.ToString()).ToString();
                        }
                    }
                }
            }
            catch (Exception)
            {
                value = GetDefaultBoolValue(key);
            }

            // For example, with no ShowGrid entry present, the default "true" is parsed and the
            // method returns true.
            if (String.IsNullOrEmpty(value))
            {
                return bool.Parse(GetDefaultBoolValue(key));
            }

            // DWORDs written by SaveBool come back through ToString as "1" or "0".
            if (value == "1")
            {
                return true;
            }
            if (value == "0")
            {
                return false;
            }

            // Other text such as "True" is parsed without regard to case; text that is not a
            // boolean leaves trythis false, so the method returns false.
            bool trythis;

            bool.TryParse(value, out trythis);

            return trythis;
        }

        public int LoadInt(SettingsPath path, SettingsValues key)
        {
            string value = string.Empty;

            try
            {
                // Uses the same lookup and fallbacks as LoadBool, reading the value as text before
                // parsing it.
                RegistryKey rkInstall = Registry.CurrentUser.OpenSubKey("SOFTWARE").OpenSubKey("unSigned")
                    .OpenSubKey(coSubkey).OpenSubKey("Settings");

                if (rkInstall != null)
                {
                    //if it's general read it from there, otherwise read it from nsis or innosetup
                    if (path == SettingsPath.General)
                    {
                        value = rkInstall.GetValue(key.ToString()).ToString();
                    }
                    else
                    {
                        string type = string.Empty;
                        if (path == SettingsPath.Nsis)
                        {
                            type = "NSIS";
                        }
                        else if (path == SettingsPath.InnoSetup)
                        {
                            type = "Inno Setup";
                        }

                        RegistryKey specificCompilerRegKey = rkInstall.OpenSubKey(type);

                        if (specificCompilerRegKey != null)
                        {
                            value = specificCompilerRegKey.GetValue(key.ToString()).ToString();
                        }
                    }
                }
            }
            catch (Exception)
            {
                value = GetDefaultIntValue(key);
            }

            if (String.IsNullOrEmpty(value))
            {
                // For example, a missing GridSize gives "10" and so 10, while a setting with no
                // default gives "0".
                return int.Parse(GetDefaultIntValue(key));
            }

            // This parse sits outside the try, so a stored string that is not a number throws
            // FormatException to the caller.
            return int.Parse(value);
        }

        public string LoadString(SettingsPath path, SettingsValues key)
        {
            // Unlike the bool and int loaders, an empty result is returned as is; the default is
            // used only when a read throws.
            string value = string.Empty;

            try
            {
                RegistryKey rkInstall = Registry.CurrentUser.OpenSubKey("SOFTWARE").OpenSubKey("unSigned")
                    .OpenSubKey(coSubkey).OpenSubKey("Settings");

                if (rkInstall != null)
                {
                    //if it's general read it from there, otherwise read it from nsis or innosetup
                    if (path == SettingsPath.General)
                    {
                        value = rkInstall.GetValue(key.ToString()).ToString();
                    }
                    else
                    {
                        string type = string.Empty;
                        if (path == SettingsPath.Nsis)
                        {
                            type = "NSIS";
                        }
                        else if (path == SettingsPath.InnoSetup)
                        {
                            type = "Inno Setup";
                        }

                        RegistryKey specificCompilerRegKey = rkInstall.OpenSubKey(type);

                        if (specificCompilerRegKey != null)
                        {
                            value = specificCompilerRegKey.GetValue(key.ToString()).ToString();
                        }
                    }
                }
            }
            catch (Exception)
            {
                value = GetDefaultStringValue(key);
            }

            return value;
        }
        #endregion

        //Used if a value is wrong
        public string GetDefaultIntValue(SettingsValues key)
        {
            // TryGetValue sets value to null when the key is missing, so the explicit fallback
            // return is what callers receive.
            string value = string.Empty;

            if (DefaultValues.TryGetValue(key, out value) == true)
            {
                return value;
            }

            return "0";
        }

        //Used if a value is wrong
        public string GetDefaultBoolValue(SettingsValues key)
        {
            // Misses return "false", which bool.Parse in LoadBool accepts.
            string value = string.Empty;

            if (DefaultValues.TryGetValue(key, out value) == true)
            {
                return value;
            }

            return "false";
        }

        //Used if a value is wrong
        public string GetDefaultStringValue(SettingsValues key)
        {
            string value = string.Empty;

            // Misses return an empty string, the same text LoadString returns when a key is
            // absent.
            if (DefaultValues.TryGetValue(key, out value) == true)
            {
                return value;
            }

            return string.Empty;
        }

        /// <summary>
        /// Looks in HKLM first and in HKCU only if that lookup yields nothing, then caches the
        /// result in mPath.
        /// </summary>
        public string ReadPathFromRegistry()
        {
            string path = null;

            try
            {
                // A missing key earlier in the chain throws inside the try, and the catch sets an
                // empty path, which sends the lookup on to HKCU.
                RegistryKey rk = Registry.LocalMachine.OpenSubKey("SOFTWARE").OpenSubKey("unSigned").OpenSubKey(coSubkey);

                if (rk != null)
                {
                    path = rk.GetValue("Path").ToString();
                    // Ends in exactly one separator, e.g. "C:\App" and "C:\App\" both become
                    // "C:\App\"; a share's leading "\\" stays.
                    path = path.TrimEnd('\\') + @"\";
                }
            }
            catch (Exception)
            {
                path = string.Empty;
            }

            // Also true when the HKLM key was absent and path is still null.
            if (string.IsNullOrEmpty(path))
            {
                try
                {
                    RegistryKey rk = Registry.CurrentUser.OpenSubKey("SOFTWARE").OpenSubKey("unSigned").OpenSubKey(coSubkey);

                    if (rk != null)
                    {
                        path = rk.GetValue("Path").ToString();
                        // This branch appends without trimming, so a stored "C:\App\" becomes
                        // "C:\App\\".
                        path += @"\";
                    }
                }
                catch (Exception)
                {
                    path = string.Empty;
                }
            }

            // When the final key is missing in both hives, path is still null here, so null is
            // cached and returned.
            mPath = path;

            return path;
        }
        #endregion

    }
}
