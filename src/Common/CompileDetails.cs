using InstallDesigner.Scripts;

namespace InstallDesigner.Common
{
    /// <summary>
    /// Details of a compile
    /// </summary>
    public class CompileDetails
    {
        /// <summary>
        /// Template file location
        /// </summary>
        public string TemplateFile;

        /// <summary>
        /// Script file
        /// </summary>
        public string ScriptFile;

        /// <summary>
        /// Compiler path
        /// </summary>
        public string CompilerPath;

        /// <summary>
        /// Desiner platform
        /// </summary>
        public DesignerPlatform DesignerPlatform;

        /// <summary>
        /// Custom page functions
        /// </summary>
        public string CustomPageFunctions;

        /// <summary>
        /// Run after compiling
        /// </summary>
        public bool Run;
    }
}
