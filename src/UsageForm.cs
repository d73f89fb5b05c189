/*
 * Window showing a compile result's generated main script read-only in a Scintilla editor with
 * syntax highlighting, titled and iconed by the target platform. Labels name the dialog script and
 * main script paths, and two buttons open Explorer with either file selected. A TextChanged
 * handler keeps the line-number margin wide enough for the line count.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using InstallDesigner;
using InstallDesigner.Common;
using InstallDesigner.Scripts;
using InstallDesigner.Properties;
using VPKSoft.ScintillaLexers;
using ScintillaNET;
using System.Diagnostics;

namespace InstallDesigner
{
    public partial class UsageForm : Form
    {
        #region Private

        private Scintilla _editor;

        private CompileResults _compileResults;

        private string _scriptFileName = string.Empty;

        /// <summary>
        /// Tag holds the digit count the margin was last sized for, so the margin is recomputed
        /// only when that count changes, e.g. from 99 to 100 lines. Width is the text width of one
        /// more nine than needed in style 33, Scintilla's line-number style, plus 2: 120 lines give
        /// 3 digits and the width of 9999.
        /// </summary>
        void editor_TextChanged(object sender, EventArgs e)
        {
            Scintilla scintilla = (Scintilla)sender;

            int currentLineMarginLen = (int)scintilla.Tag;

            int needLen = scintilla.Lines.Count.ToString().Length; // get the length of rows in a string

            if (needLen == currentLineMarginLen)
            {
                return; // nothing to expand right, now
            }

            scintilla.Margins[0].Width = scintilla.TextWidth(33, new string('9', needLen + 1)) + 2;

            scintilla.Tag = needLen; // update the current length
        }

        #endregion

        #region Constructor

        public UsageForm(CompileResults compileResults, string scriptFileName)
        {
            InitializeComponent();

            Text = string.Format("{0} - Usage ({1})", "Install Designer", ScriptPr.PlatformAsString(compileResults.DesignerPlatform));

            this.Icon = compileResults.DesignerPlatform == DesignerPlatform.Nsis ? Resources.NSISIcon : Resources.InnoSetupIcon;

            _compileResults = compileResults;

            //==========

            _editor = new Scintilla();

            // -1 never equals a digit count, so the first text change always sizes the margin.
            _editor.Tag = -1; // set the tag to a negative number on purpose

            _editor.TextChanged += editor_TextChanged;

            //==========


            groupBoxUsage.Controls.Add(_editor);
            labelInstructions.Text = string.Format("The script with your DIALOG is saved in file: {0}", scriptFileName);
            labelSave.Text = string.Format("The MAIN script (generated below) is saved in file: {0}", _compileResults.TemplateFile);
            _scriptFileName = scriptFileName;

            _editor.Dock = DockStyle.Fill;

            _editor.WrapMode = WrapMode.None;
            _editor.IndentationGuides = IndentView.LookBoth;

            // Setting the text raises TextChanged, which sizes the margin; editing is locked only
            // after the file is loaded.
            OpenFile(_compileResults.TemplateFile);

            _editor.ReadOnly = true;
        }
        #endregion

        #region OpenFile

        /// <summary>
        /// Loads the file and applies highlighting chosen for its path, using style definitions
        /// written from resources to a temporary file for the call.
        /// </summary>
        public void OpenFile(string filePath)
        {
            _editor.Text = File.ReadAllText(filePath);

            string configFile = System.IO.Path.GetTempFileName();

            File.WriteAllText(configFile, Resources.stylers_model);

            // Load, creating the lexer from the user defined language definition..
            ScintillaLexers.CreateLexerFromFile(_editor, filePath, configFile);
            File.Delete(configFile);
        }


        #endregion

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            if (File.Exists(_scriptFileName))
            {
                // Explorer's /select switch opens the containing folder with the file highlighted;
                // nothing happens if the file no longer exists.
                string argument = "/select, \"" + _scriptFileName + "\"";

                System.Diagnostics.Process.Start("explorer.exe", argument);
            }
        }

        private void buttonScript_Click(object sender, EventArgs e)
        {
            if (File.Exists(_compileResults.TemplateFile))
            {
                string argument = "/select, \"" + _compileResults.TemplateFile + "\"";

                System.Diagnostics.Process.Start("explorer.exe", argument);
            }
        }
    }
}
