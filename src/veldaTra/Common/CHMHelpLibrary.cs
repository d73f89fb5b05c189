using System.Windows.Forms;
using System.IO;

namespace veldaTra.Common
{
    public class ChmHelpLibrary
    {
        /// <summary>
        /// These fields are static, so each new instance overwrites them for every existing
        /// instance.
        /// </summary>
        private static string mChmFilePath;
        private static string mUrlHelpFile;

        public ChmHelpLibrary(string chmPath, bool isInnoSetup)
        {
            if (isInnoSetup)
            {
                // The file name is appended after a backslash, so "C:\Help" gives
                // "C:\Help\ISetup.chm".
                if (File.Exists(chmPath + @"\ISetup.chm"))
                {
                    mChmFilePath = chmPath + @"\ISetup.chm";
                    mUrlHelpFile = "file://" + mChmFilePath;
                }
                else
                {
                    mChmFilePath = null;
                    mUrlHelpFile = null;
                }
            }
            else
            {
                if (File.Exists(chmPath + @"\NSIS.chm"))
                {
                    mChmFilePath = chmPath + @"\NSIS.chm";
                    mUrlHelpFile = "file://" + mChmFilePath;
                }
                else
                {
                    mChmFilePath = null;
                    mUrlHelpFile = null;
                }
            }
        }

        public void ShowHelpForKeyword(string keyword)
        {
            // An empty or null keyword opens nothing.
            if (!string.IsNullOrEmpty(keyword))
            {
                if (!string.IsNullOrEmpty(mUrlHelpFile))
                    Help.ShowHelp(null, mUrlHelpFile, HelpNavigator.KeywordIndex, keyword);
            }
        }

        public void ShowHelpIndex()
        {
            if (!string.IsNullOrEmpty(mUrlHelpFile))
                Help.ShowHelp(null, mUrlHelpFile, HelpNavigator.TableOfContents, null);
        }

    }
}
