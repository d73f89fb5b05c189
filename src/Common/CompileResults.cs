using InstallDesigner.Scripts;

namespace InstallDesigner.Common
{
    /// <summary>
    /// Compile results
    /// </summary>
    public class CompileResults
    {
        /// <summary>
        /// Success
        /// </summary>
        public bool Success;

        /// <summary>
        /// Error line
        /// </summary>
        public int ErrorLine;

        /// <summary>
        /// Error text
        /// </summary>
        public string ErrorText;

        /// <summary>
        /// LogFile
        /// </summary>
        public string LogFile;

        #region ExeFile property

        /// <summary>
        /// Exe File
        /// </summary>
        public string ExeFile;

        #endregion

        #region DesignerPlatform property

        /// <summary>
        /// Designer platform
        /// </summary>
        public DesignerPlatform DesignerPlatform;

        #endregion

        #region TemplateFile property

        /// <summary>
        /// Template file
        /// </summary>
        public string TemplateFile;

        #endregion
    }
}
