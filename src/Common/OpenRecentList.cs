using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace InstallDesigner.Common
{
    /// <summary>
    /// Open recent list
    /// </summary>
    [Serializable]
    public class OpenRecentList
    {
        /// <summary>
        /// Files
        /// </summary>
        public List<string> Files;

        /// <summary>
        /// Constructor
        /// </summary>
        public OpenRecentList()
        {
            Files = new List<string>();
        }

        /// <summary>
        /// Inform list of a file opening
        /// </summary>
        /// <param name="fileName">File name</param>
        public void FileOpened(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }

            // The match is exact and case-sensitive, so paths that differ only by case count as
            // two entries.
            int index = Files.FindIndex(x => x.CompareTo(fileName) == 0);

            if (index > -1)
            {
                Files.RemoveAt(index);
            }

            //Recently edited always goes first
            Files.Insert(0, fileName);

            //Maxiumum of 10 files
            if (Files.Count > 10)
            {
                Files.RemoveRange(10, Files.Count - 10);
            }
        }

        /// <summary>
        /// Update menu with file list
        /// </summary>
        /// <param name="recentMenu">Menu item to update</param>
        /// <param name="menuItemOpenRecent_Click">Click event of open recent menu item</param>
        public void UpdateMenu(Menu recentMenu, EventHandler menuItemOpenRecent_Click)
        {
            //First remove all except first one

            for (int i = recentMenu.MenuItems.Count - 1; i > 0; i--)
            {
                recentMenu.MenuItems.RemoveAt(i);
            }

            for (int i = 0; i < Files.Count; i++)
            {
                var menuItem = new MenuItem(
                    string.Format("&{0}) {1}", i + 1, Files[i]), menuItemOpenRecent_Click);
                menuItem.Tag = Files[i];

                //Shortcut modifier is zero based, not 1 based, as displayed to the user
                if (i < 9)
                {
                    // Shortcut values are consecutive, so item 0 gets Ctrl+Shift+1. Only the first
                    // 9 items get shortcuts, because there is no Ctrl+Shift+10.
                    menuItem.Shortcut = Shortcut.CtrlShift1 + i;
                    menuItem.ShowShortcut = true;
                }

                recentMenu.MenuItems.Add(menuItem);
            }
        }

        /// <summary>
        /// Remove files that dont exist anymore
        /// </summary>
        public void RemoveNonExisting()
        {
            // Going backwards keeps the remaining indices valid while items are removed.
            for (int i = Files.Count - 1; i >= 0; i--)
            {
                if (!File.Exists(Files[i]))
                {
                    Files.RemoveAt(i);
                }
            }
        }
    }
}
