using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using InstallDesigner.Common;
using InstallDesigner.Properties;
using InstallDesigner.Scripts;
using ScintillaNET;
using VPKSoft.ScintillaLexers;

namespace InstallDesigner
{
    /// <summary>
    /// Edits the body of one event in a script editor coloured for the page's platform.
    /// </summary>
    public class ScriptEditForm : Form
    {
        private Scintilla _editor;
        private Label _labelEvent;
        private Button _buttonOK;
        private Button _buttonCancel;
        private ScriptData _scriptData;

        public ScriptEditForm()
        {
            _editor = new Scintilla { Dock = DockStyle.Fill, WrapMode = WrapMode.None, AcceptsTab = true };
            _labelEvent = new Label { Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleLeft };
            _buttonOK = new Button { Text = "&OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            _buttonCancel = new Button { Text = "&Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Top | AnchorStyles.Right };

            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            buttons.Controls.Add(_buttonOK);
            buttons.Controls.Add(_buttonCancel);
            _buttonCancel.Location = new Point(buttons.Width - 90, 6);
            _buttonOK.Location = new Point(buttons.Width - 176, 6);

            Controls.Add(_editor);
            Controls.Add(_labelEvent);
            Controls.Add(buttons);

            AcceptButton = null;
            CancelButton = _buttonCancel;
            ClientSize = new Size(560, 360);
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Icon = Resources.AppIcon;
        }

        /// <summary>
        /// The event being edited; on OK it comes back with the edited Script.
        /// </summary>
        public ScriptData ScriptData
        {
            get
            {
                _scriptData.Script = _editor.Text;
                return _scriptData;
            }
            set
            {
                _scriptData = value;
                Text = string.Format("Install Designer - {0} ({1})", value.EventType, ScriptPr.PlatformAsString(value.Platform));
                _labelEvent.Text = string.IsNullOrEmpty(value.EventName)
                    ? string.Format("Body of the {0} event (give the event a name to use it)", value.EventType)
                    : string.Format("Body of {0} ({1})", value.EventName, value.EventType);

                SetLexer(_editor, value.Platform);
                _editor.Text = value.Script ?? string.Empty;
            }
        }

        /// <summary>
        /// Colours the editor for the platform with the style model from the resources.
        /// </summary>
        internal static void SetLexer(Scintilla editor, DesignerPlatform platform)
        {
            string configFile = Path.GetTempFileName();
            File.WriteAllText(configFile, Resources.stylers_model);
            ScintillaLexers.CreateLexerFromFile(editor, platform == DesignerPlatform.Nsis ? "script.nsh" : "script.iss", configFile);
            File.Delete(configFile);
        }
    }
}
