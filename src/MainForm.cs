using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using InstallDesigner.Controls;
using InstallDesigner.Properties;
using InstallDesigner.Scripts;
using ScintillaNET;
using VPKSoft.ScintillaLexers;

namespace InstallDesigner
{
    /// <summary>
    /// The main window: the toolbox on the left, the page in the middle, the property window on
    /// the right and the script preview below.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// The one property window, read by the pages and their check lists.
        /// </summary>
        public static PropertyWindow PropertyWindow;

        private MainMenu _mainMenu;
        private ToolBoxWindow _toolBox;
        private Panel _pageArea;
        private Scintilla _preview;

        private ControlContainer _page;
        private DesignerPlatform _platform;
        private ControlCounter _controlCounter;
        private readonly List<Control> _selection = new List<Control>();
        private string _trialMessage;

        /// <summary>
        /// The page shown, or null.
        /// </summary>
        public ControlContainer Page
        {
            get { return _page; }
        }

        public MainForm(string fileName)
        {
            InitializeComponent();

            if (!string.IsNullOrEmpty(fileName))
                Load += (s, e) => OpenFile(fileName);
        }

        #region Layout

        private void InitializeComponent()
        {
            Text = EvaluationInfo.coInstallDesigner;
            Icon = Resources.AppIcon;
            ClientSize = new Size(1100, 720);
            StartPosition = FormStartPosition.CenterScreen;
            KeyPreview = true;

            _mainMenu = new MainMenu();
            MenuItem menuFile = _mainMenu.MenuItems.Add("&File");
            menuFile.MenuItems.Add(new MenuItem("&New...", menuItemNew_Click, Shortcut.CtrlN));
            menuFile.MenuItems.Add("-");
            menuFile.MenuItems.Add(new MenuItem("E&xit", (s, e) => Close()));
            Menu = _mainMenu;

            _toolBox = new ToolBoxWindow { Dock = DockStyle.Left, Width = 170 };
            ToolBoxTab tab = new ToolBoxTab("Controls");
            foreach (string kind in new[] { "Label", "Link", "TextBox", "GroupBox", "PictureBox", "ListBox", "ComboBox", "Button",
                "CheckBox", "TreeView", "DatePicker", "Panel", "ProgressBar", "RichTextBox", "RadioButton", "TrackBar" })
            {
                tab.Items.Add(new ToolBoxItem(kind, kind));
            }
            _toolBox.Tabs.Add(tab);

            PropertyWindow = new PropertyWindow { Dock = DockStyle.Right, Width = 300 };
            PropertyWindow.PropertyValueChanged += PropertyWindow_PropertyValueChanged;
            PropertyWindow.ObjectPicked += control => SelectControl(control, false);

            _preview = new Scintilla { Dock = DockStyle.Bottom, Height = 220, ReadOnly = true, WrapMode = WrapMode.None };

            _pageArea = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = SystemColors.AppWorkspace };

            Controls.Add(_pageArea);
            Controls.Add(new Splitter { Dock = DockStyle.Bottom });
            Controls.Add(_preview);
            Controls.Add(new Splitter { Dock = DockStyle.Right });
            Controls.Add(PropertyWindow);
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(_toolBox);
        }

        #endregion

        #region Page

        private void menuItemNew_Click(object sender, EventArgs e)
        {
            using (ChooseForm chooseForm = new ChooseForm("Choose the platform", "NSIS (nsDialogs page)", "Inno Setup (custom wizard page)",
                Resources.NSISIcon.ToBitmap(), Resources.InnoSetupIcon.ToBitmap()))
            {
                if (chooseForm.ShowDialog(this) != DialogResult.OK)
                    return;

                NewPage(chooseForm.SelectedOption == 1 ? DesignerPlatform.Nsis : DesignerPlatform.InnoSetup);
            }
        }

        /// <summary>
        /// Shows a new empty page of the platform in place of the one shown.
        /// </summary>
        public void NewPage(DesignerPlatform platform)
        {
            _controlCounter = new ControlCounter();
            ShowPage(new ControlContainer(_controlCounter.GetNextName("Page"), platform), platform);
        }

        private void ShowPage(ControlContainer page, DesignerPlatform platform)
        {
            ClosePage();

            _page = page;
            _platform = platform;
            _page.TopLevel = false;
            _page.Location = new Point(10, 10);
            _page.AllowDrop = true;
            _page.DragEnter += Page_DragEnter;
            _page.DragDrop += Page_DragDrop;
            _page.MouseDown += Page_MouseDown;
            foreach (Control control in _page.Controls)
                AttachControl(control);

            _pageArea.Controls.Add(_page);
            _page.Show();

            string configFile = Path.GetTempFileName();
            File.WriteAllText(configFile, Resources.stylers_model);
            ScintillaLexers.CreateLexerFromFile(_preview, platform == DesignerPlatform.Nsis ? "page.nsh" : "page.iss", configFile);
            File.Delete(configFile);

            PropertyWindow.EnumerateControls(_page);
            SelectControl(_page, false);
            UpdatePreview();
        }

        private void ClosePage()
        {
            if (_page == null)
                return;

            _selection.Clear();
            PropertyWindow.SelectObject(null, _platform);
            PropertyWindow.EnumerateControls(null);
            _pageArea.Controls.Remove(_page);
            _page.Dispose();
            _page = null;
        }

        /// <summary>
        /// Shows the page's script in the preview.
        /// </summary>
        private void UpdatePreview()
        {
            _preview.ReadOnly = false;
            _preview.Text = _page == null ? string.Empty : _page.Compile(_trialMessage, false);
            _preview.ReadOnly = true;
        }

        #endregion

        #region Files

        /// <summary>
        /// Opens the designer file as the page shown.
        /// </summary>
        public bool OpenFile(string fileName)
        {
            ContainerSerializer design = Common.JsonSerializer.ReadFromJsonFile<ContainerSerializer>(fileName);
            if (design == null)
            {
                MessageBox.Show(this, string.Format("The file {0} holds no Install Designer page.", fileName), EvaluationInfo.coInstallDesigner,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            _controlCounter = new ControlCounter();
            ControlContainer page = new ControlContainer(_controlCounter.GetNextName("Page"), design.Platform);
            string containerName;
            page.Open(fileName, out containerName);
            ShowPage(page, design.Platform);
            return true;
        }

        /// <summary>
        /// Opens the file on the window's own thread; another thread may call it.
        /// </summary>
        public void OpenFileOnUiThread(string fileName)
        {
            BeginInvoke(new Action(() => OpenFile(fileName)));
        }

        #endregion

        #region Controls

        private void Page_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(DataFormats.Text) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void Page_DragDrop(object sender, DragEventArgs e)
        {
            string kind = e.Data.GetData(DataFormats.Text) as string;
            if (string.IsNullOrEmpty(kind))
                return;

            AddNewControl(kind, _page.PointToClient(new Point(e.X, e.Y)));
        }

        /// <summary>
        /// Puts a new control of the kind on the page at the point, with the page's defaults, and
        /// selects it.
        /// </summary>
        public Control AddNewControl(string kind, Point location)
        {
            Control control = ControlFactory.CreateControl(kind, string.Empty, _controlCounter.GetNextName(kind));
            if (control == null)
                return null;

            if (_platform == DesignerPlatform.Nsis)
                ControlContainer.SetControlStyleExStyle(control);
            else
                ControlContainer.SetControlAnchors(control);

            control.Location = location;
            _page.Controls.Add(control);
            AttachControl(control);

            PropertyWindow.EnumerateControls(_page);
            SelectControl(control, false);
            UpdatePreview();
            return control;
        }

        private void AttachControl(Control control)
        {
            control.MouseDown += Control_MouseDown;
        }

        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
            SelectControl((Control)sender, ModifierKeys == Keys.Control);
        }

        private void Page_MouseDown(object sender, MouseEventArgs e)
        {
            SelectControl(_page, false);
        }

        /// <summary>
        /// Selects the control, or with toggle adds it to the selection or takes it out.
        /// </summary>
        private void SelectControl(Control control, bool toggle)
        {
            if (toggle && control != _page)
            {
                _selection.Remove(_page);
                if (!_selection.Remove(control))
                    _selection.Add(control);
            }
            else
            {
                _selection.Clear();
                if (control != null)
                    _selection.Add(control);
            }

            PropertyWindow.SelectObject(_selection.Count > 0 ? _selection[0] : null, _platform);
            if (_page != null)
                _page.Invalidate();
        }

        private void PropertyWindow_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            UpdatePreview();
        }

        #endregion
    }
}
