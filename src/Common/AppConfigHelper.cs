/*
 * Loads and saves the recently opened files list as JSON in a fixed file under the user's local
 * application data folder. Each method rebuilds the path into the shared static field before using
 * it, so neither depends on the other being called first.
 */
using System;
using System.IO;

namespace InstallDesigner.Common
{
    /// <summary>
    /// Application Configuration helper
    /// </summary>
    public static class AppConfigHelper
    {
        static string ConfigFile;

        /// <summary>
        /// Read Recently opened files list
        /// </summary>
        /// <returns>Recent opened files</returns>
        public static OpenRecentList ReadRoF()
        {
            try
            {
                ConfigFile = Path.Combine(Environment.GetFolderPath(
                    Environment.SpecialFolder.LocalApplicationData),
                    @"Fabrikam\Install Designer\InstallDesigner.config");

                var list = JsonSerializer.ReadFromJsonFile<OpenRecentList>(ConfigFile);
                // ReadFromJsonFile returns null when the file is missing or cannot be parsed, so a
                // fresh empty list takes its place.
                if (list == null)
                {
                    list = new OpenRecentList();
                }
                return list;
            }
            catch (Exception)
            {
            }

            // Reached only when an exception is thrown above; the caller still gets an empty list
            // instead of an error.
            return new OpenRecentList();
        }

        /// <summary>
        /// Write Recently opened files list
        /// </summary>
        /// <param name="openRecentList">Recent files list</param>
        public static void WriteRoF(OpenRecentList openRecentList)
        {
            try
            {
                ConfigFile = Path.Combine(Environment.GetFolderPath(
                   Environment.SpecialFolder.LocalApplicationData),
                   @"Fabrikam\Install Designer\InstallDesigner.config");

                // Any failure is swallowed here, and the bool result of WriteToJsonFile is not
                // checked.
                JsonSerializer.WriteToJsonFile(ConfigFile, openRecentList);
            }
            catch (Exception)
            {
            }
        }
    }
}
