/*
 * Hosts one page at a time, together with that page's name counter and undo manager, a selection
 * whose first entry drives the property window, and the state of a mouse move or resize. A message
 * filter catches mouse and key messages aimed at controls on the page and turns them into
 * selection, dragging and shortcuts, so those controls are never operated. Edits go through the
 * undo manager and then PageChanged, which recompiles the preview, refreshes the grid and the
 * handles, and marks the page changed. Files are opened, imported, saved with a script beside
 * them, and compiled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using InstallDesigner.Common;
using InstallDesigner.Controls;
using InstallDesigner.Properties;
using InstallDesigner.Scripts;
using InstallDesigner.Settings;
using ScintillaNET;

namespace InstallDesigner
{
    /// <summary>
    /// The main window: the toolbox on the left, the page in the middle, the property window and
    /// the change history on the right and the script preview below.
    /// </summary>
    public partial class MainForm : Form, IMessageFilter
    {
        /// <summary>
        /// The one property window, read by the pages and their check lists.
        /// </summary>
        public static PropertyWindow PropertyWindow;

        private MainMenu _mainMenu;
        private MenuItem _menuRecent;
        private ToolBoxWindow _toolBox;
        private Panel _pageArea;
        private Scintilla _preview;
        private ListBox _history;

        /// <summary>
        /// Null until the first page is shown and after ClosePage.
        /// </summary>
        private ControlContainer _page;
        private DesignerPlatform _platform;
        /// <summary>
        /// Replaced for each new page by CreatePage, together with the undo manager, so names and
        /// history never carry over between pages.
        /// </summary>
        private ControlCounter _controlCounter;
        private UndoManager _undoManager;
        /// <summary>
        /// Selected controls in selection order; the first is shown in the property window and is
        /// the reference for Align and SameSize. When the page itself is selected it is the only
        /// entry, because a toggle removes it and RemoveControl falls back to it.
        /// </summary>
        private readonly List<Control> _selection = new List<Control>();
        /// <summary>
        /// Draws the page's own handles in the page area; its rectangle is refreshed from the page
        /// bounds before each use because the page can be moved or resized.
        /// </summary>
        private readonly FormRectTracker _pageTracker = new FormRectTracker();
        /// <summary>
        /// Null when the licence check reports no trial mode; passed into every compile of the
        /// preview.
        /// </summary>
        private string _trialMessage;
        private string _fileName;
        /// <summary>
        /// Changed only through SetChanged, which raises UiChange just when the flag flips.
        /// </summary>
        private bool _changed;
        private OpenRecentList _openRecentList;
        private readonly PayloadCommunicator _payloadCommunicator = new PayloadCommunicator();
        private readonly ApplicationUpdater _applicationUpdater =
            new ApplicationUpdater(OnlineInfo.coOnlinePath + OnlineInfo.coXmlVersion, new Version(VersionInfo.assemblyVersion));

        /// <summary>
        /// Raised when the page gets unsaved changes or loses them.
        /// </summary>
        public event OnUiChange UiChange;

        /// <summary>
        /// Raised when files are dropped on the window.
        /// </summary>
        public event OnUiDragDrop UiDragDrop;

        // A move or resize with the mouse: the handle, where it started and the bounds before it.
        private TrackerHit _dragHit = TrackerHit.hitNothing;
        /// <summary>
        /// Screen coordinates, so the offset stays correct while the dragged control moves under
        /// the mouse.
        /// </summary>
        private Point _dragStart;
        /// <summary>
        /// Bounds at the start of the drag; each Drag step works from these and the total offset,
        /// so rounding and snapping do not build up between mouse moves.
        /// </summary>
        private Dictionary<Control, Rectangle> _dragBounds;

        public MainForm(string fileName)
        {
            InitializeComponent();

            // A MessageFilter that knows this form, and then the form itself, are both installed
            // as application-wide filters.
            Application.AddMessageFilter(new MessageFilter());
            MessageFilter.SetForm(this);
            Application.AddMessageFilter(this);

            UiChange += e => UpdateTitle();
            // Only the first of several dropped files is opened.
            UiDragDrop += e => OpenFile(e.Files[0]);
            AllowDrop = true;
            _pageArea.AllowDrop = true;
            DragEnter += Files_DragEnter;
            DragDrop += Files_DragDrop;
            _pageArea.DragEnter += Files_DragEnter;
            _pageArea.DragDrop += Files_DragDrop;

            // The recent-files list is loaded, files no longer on disk are dropped, and the menu
            // is rebuilt from what is left.
            _openRecentList = AppConfigHelper.ReadRoF();
            _openRecentList.RemoveNonExisting();
            _openRecentList.UpdateMenu(_menuRecent, menuItemOpenRecent_Click);

            Load += (s, e) => CheckTrial();
            if (SettingsManager.Instance.LoadBool(SettingsPath.General, SettingsValues.ShowTipOfTheDay))
                Load += (s, e) => _applicationUpdater.ShowTipOfTheDay();
            if (SettingsManager.Instance.LoadBool(SettingsPath.General, SettingsValues.CheckForNewVersion))
                Load += (s, e) => _applicationUpdater.CheckForUpdate(false);
            // A file given at startup opens during Load, once the window exists and the trial
            // check has run.
            if (!string.IsNullOrEmpty(fileName))
                Load += (s, e) => OpenFile(fileName);
            FormClosed += (s, e) => _applicationUpdater.Stop();

            // Another start hands its file over through the pipe.
            _payloadCommunicator.SetForm(this);
            // Where the pipe server throws NotImplementedException, the designer runs without
            // receiving files from other starts.
            try
            {
                _payloadCommunicator.NamedPipeServerCreateServer();
            }
            catch (NotImplementedException e)
            {
                System.Diagnostics.Trace.WriteLine("The one-instance pipe is not available here: " + e.Message);
            }
            FormClosed += (s, e) => _payloadCommunicator.Destroy();
        }

        /// <summary>
        /// Asks the licence library whether the platform runs in trial mode; its notice is shown
        /// and written into the preview.
        /// </summary>
        private void CheckTrial()
        {
            // Before any page is shown, _platform still holds its default value, so the
            // sub-product follows that value; ShowPage runs the check again for the actual
            // platform.
            _trialMessage = AppProtector.AppProtectorInterface.TrialModeMessage(EvaluationInfo.coInstallDesigner, AppProtector.LicenseProduct.enInstallDesigner,
                _platform == DesignerPlatform.Nsis ? AppProtector.LicenseSubProduct.enVisualInstallerNSIS : AppProtector.LicenseSubProduct.enVisualInstallerInnoSetup,
                VersionInfo.assemblyVersion, EvaluationInfo.trialRunningString + EvaluationInfo.trialVisitWebsite, EvaluationInfo.coReleaseDate);
            // A null result means no notice to show.
            if (_trialMessage != null)
                _applicationUpdater.ShowTrialMessage(_trialMessage);
        }

        /// <summary>
        /// The page shown, or null.
        /// </summary>
        public ControlContainer Page
        {
            get { return _page; }
        }

        #region Layout

        /// <summary>
        /// Builds the menus and panels in code. Docked controls added later take their edges first,
        /// so the toolbox, right panel and preview claim the sides and the bottom before the page
        /// area fills what remains.
        /// </summary>
        private void InitializeComponent()
        {
            Text = EvaluationInfo.coInstallDesigner;
            Icon = Resources.AppIcon;
            ClientSize = new Size(1180, 760);
            StartPosition = FormStartPosition.CenterScreen;
            KeyPreview = true;

            _mainMenu = new MainMenu();
            MenuItem menuFile = _mainMenu.MenuItems.Add("&File");
            menuFile.MenuItems.Add(new MenuItem("&New...", menuItemNew_Click, Shortcut.CtrlN));
            menuFile.MenuItems.Add(new MenuItem("&Open...", menuItemOpen_Click, Shortcut.CtrlO));
            _menuRecent = menuFile.MenuItems.Add("Open &Recent");
            _menuRecent.MenuItems.Add(new MenuItem("(the last ten files)") { Enabled = false });
            menuFile.MenuItems.Add(new MenuItem("&Save", (s, e) => Save(false), Shortcut.CtrlS));
            menuFile.MenuItems.Add(new MenuItem("Save &As...", (s, e) => Save(true)));
            menuFile.MenuItems.Add("-");
            menuFile.MenuItems.Add(new MenuItem("&Import InstallOptions INI...", menuItemImport_Click));
            menuFile.MenuItems.Add("-");
            menuFile.MenuItems.Add(new MenuItem("E&xit", (s, e) => Close()));

            MenuItem menuEdit = _mainMenu.MenuItems.Add("&Edit");
            menuEdit.MenuItems.Add(new MenuItem("&Undo", (s, e) => Undo(-1), Shortcut.CtrlZ));
            menuEdit.MenuItems.Add(new MenuItem("&Redo", (s, e) => Redo(-1), Shortcut.CtrlY));
            menuEdit.MenuItems.Add("-");
            menuEdit.MenuItems.Add(new MenuItem("Cu&t", (s, e) => CutSelection(), Shortcut.CtrlX));
            menuEdit.MenuItems.Add(new MenuItem("&Copy", (s, e) => CopySelection(), Shortcut.CtrlC));
            menuEdit.MenuItems.Add(new MenuItem("&Paste", (s, e) => Paste(), Shortcut.CtrlV));
            menuEdit.MenuItems.Add(new MenuItem("&Delete", (s, e) => DeleteSelection()));
            menuEdit.MenuItems.Add("-");
            MenuItem menuAlign = menuEdit.MenuItems.Add("&Align");
            foreach (ControlAlign align in Enum.GetValues(typeof(ControlAlign)))
            {
                ControlAlign value = align;
                menuAlign.MenuItems.Add(new MenuItem(align.ToString(), (s, e) => AlignSelection(value)));
            }
            MenuItem menuSameSize = menuEdit.MenuItems.Add("&Make Same Size");
            foreach (ControlSameSize sameSize in Enum.GetValues(typeof(ControlSameSize)))
            {
                ControlSameSize value = sameSize;
                menuSameSize.MenuItems.Add(new MenuItem(sameSize.ToString(), (s, e) => MakeSelectionSameSize(value)));
            }
            MenuItem menuBuild = _mainMenu.MenuItems.Add("&Build");
            menuBuild.MenuItems.Add(new MenuItem("&Compile", (s, e) => CompilePage(false), Shortcut.F7));
            menuBuild.MenuItems.Add(new MenuItem("Compile and &Run", (s, e) => CompilePage(true), Shortcut.F5));
            MenuItem menuTools = _mainMenu.MenuItems.Add("&Tools");
            menuTools.MenuItems.Add(new MenuItem("&Settings...", (s, e) => _applicationUpdater.ShowSettingsDialog(), Shortcut.F11));
            MenuItem menuHelp = _mainMenu.MenuItems.Add("&Help");
            menuHelp.MenuItems.Add(new MenuItem("&Contents", (s, e) => HelpLibrary().ShowHelpIndex()));
            menuHelp.MenuItems.Add(new MenuItem("Check for &Updates...", (s, e) => _applicationUpdater.CheckForUpdate(true)));
            Menu = _mainMenu;

            _toolBox = new ToolBoxWindow { Dock = DockStyle.Left, Width = 150 };
            ToolBoxTab tab = new ToolBoxTab("Controls");
            foreach (string kind in new[] { "Label", "Link", "TextBox", "GroupBox", "PictureBox", "ListBox", "ComboBox", "Button",
                "CheckBox", "TreeView", "DatePicker", "Panel", "ProgressBar", "RichTextBox", "RadioButton", "TrackBar" })
            {
                tab.Items.Add(new ToolBoxItem(kind, kind));
            }
            _toolBox.Tabs.Add(tab);

            PropertyWindow = new PropertyWindow { Dock = DockStyle.Fill };
            PropertyWindow.PropertyValueChanged += PropertyWindow_PropertyValueChanged;
            PropertyWindow.ObjectPicked += control => SelectControl(control, false);

            _history = new ListBox { Dock = DockStyle.Bottom, Height = 150, IntegralHeight = false };
            _history.DoubleClick += History_DoubleClick;

            Panel rightPanel = new Panel { Dock = DockStyle.Right, Width = 300 };
            rightPanel.Controls.Add(PropertyWindow);
            rightPanel.Controls.Add(new Splitter { Dock = DockStyle.Bottom });
            rightPanel.Controls.Add(_history);
            rightPanel.Controls.Add(new Label { Dock = DockStyle.Bottom, Text = "History (double-click an entry to undo or redo it)", Height = 18 });

            _preview = new Scintilla { Dock = DockStyle.Bottom, Height = 220, ReadOnly = true, WrapMode = WrapMode.None };

            _pageArea = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = SystemColors.AppWorkspace };
            _pageArea.Paint += PageArea_Paint;
            _pageArea.MouseDown += PageArea_MouseDown;
            _pageArea.MouseMove += PageArea_MouseMove;
            _pageArea.MouseUp += (s, e) => EndDrag();

            Controls.Add(_pageArea);
            Controls.Add(new Splitter { Dock = DockStyle.Bottom });
            Controls.Add(_preview);
            Controls.Add(new Splitter { Dock = DockStyle.Right });
            Controls.Add(rightPanel);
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

                // Option 1 means NSIS; any other choice gives Inno Setup.
                NewPage(chooseForm.SelectedOption == 1 ? DesignerPlatform.Nsis : DesignerPlatform.InnoSetup);
            }
        }

        /// <summary>
        /// Shows a new empty page of the platform in place of the one shown.
        /// </summary>
        public void NewPage(DesignerPlatform platform)
        {
            // CreatePage closes the old page before the new one is built.
            ShowPage(CreatePage(platform), platform);
            // A new page has no file yet, so the next Save asks for one.
            _fileName = null;
            UpdateTitle();
        }

        /// <summary>
        /// A page with its own counter and history; controls that arrive from a file join both
        /// without a history entry.
        /// </summary>
        private ControlContainer CreatePage(DesignerPlatform platform)
        {
            // The old page must be closed before the counter and undo manager are replaced,
            // because its controls belong to the old ones.
            ClosePage();

            _controlCounter = new ControlCounter();
            _undoManager = new UndoManager();
            // The undo manager reports pastes, deletions, bound changes and history changes back
            // through these events, which put the page, handles and history list in step.
            _undoManager.AfterControlPasteActionEvent += UndoManager_AfterControlPaste;
            _undoManager.AfterControlDeleteActionEvent += RemoveControl;
            _undoManager.AfterPositionSizeChangeActionEvent += RefreshTrackers;
            _undoManager.AfterPerformChangeActionEvent += UndoManager_AfterPerformChange;

            ControlContainer page = new ControlContainer(_controlCounter.GetNextName("Page"), platform);
            // Controls the page creates itself while loading join the undo manager without history
            // entries, so opening a file cannot be undone.
            page.AfterControlCreatedEvent += control => _undoManager.CreateControlWithoutHistory(control);
            _undoManager.CreateControlWithoutHistory(page);
            return page;
        }

        private void ShowPage(ControlContainer page, DesignerPlatform platform)
        {
            _page = page;
            _platform = platform;
            // A non-top-level page can sit as a child inside the page area panel.
            _page.TopLevel = false;
            _page.Location = new Point(10, 10);
            _page.AllowDrop = true;
            _page.DragEnter += Page_DragEnter;
            _page.DragDrop += Page_DragDrop;
            _page.MouseDown += Page_MouseDown;
            _page.MouseMove += Page_MouseMove;
            _page.MouseUp += (s, e) => EndDrag();
            _page.Paint += Page_Paint;
            _page.OnSetKey = Page_OnSetKey;

            _pageArea.Controls.Add(_page);
            _page.Show();
            MessageFilter.SetFrameContainer(_page);
            CheckTrial();

            // The preview's highlighting follows the page's platform.
            ScriptEditForm.SetLexer(_preview, platform);

            _undoManager.ForceUndoRedraw();
            PropertyWindow.EnumerateControls(_page);
            SelectControl(_page, false);
            PageChanged();
            // PageChanged has just marked the page changed; a freshly shown page starts clean, and
            // ImportIni marks it changed afterwards.
            SetChanged(false);
        }

        private void ClosePage()
        {
            if (_page == null)
                return;

            // The message filter, the selection and the property window let go of the page before
            // it is removed and disposed.
            MessageFilter.SetNullFrameContainer();
            _selection.Clear();
            PropertyWindow.SelectObject(null, _platform);
            PropertyWindow.EnumerateControls(null);
            _pageArea.Controls.Remove(_page);
            _page.Dispose();
            _page = null;
        }

        /// <summary>
        /// After every change: the preview shows the page's script, the grid and the handles the
        /// page as it now is.
        /// </summary>
        private void PageChanged()
        {
            // Scintilla's read-only mode also blocks setting Text, so it is lifted just for the
            // update.
            _preview.ReadOnly = false;
            _preview.Text = _page == null ? string.Empty : _page.Compile(_trialMessage, false);
            _preview.ReadOnly = true;
            PropertyWindow.ShowProperties();
            RefreshTrackers();
            // Every pass through here marks the page as changed.
            SetChanged(true);
        }

        #endregion

        #region Controls

        private void Page_DragEnter(object sender, DragEventArgs e)
        {
            // A toolbox drag carries the control kind as text; anything else is refused.
            e.Effect = e.Data.GetDataPresent(DataFormats.Text) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void Page_DragDrop(object sender, DragEventArgs e)
        {
            string kind = e.Data.GetData(DataFormats.Text) as string;
            if (string.IsNullOrEmpty(kind))
                return;

            // The drop position arrives in screen coordinates and is converted to page
            // coordinates.
            AddNewControl(kind, _page.PointToClient(new Point(e.X, e.Y)));
            _page.Focus();
        }

        /// <summary>
        /// Puts a new control of the kind on the page at the point, with the page's defaults and a
        /// name that no control on the page has, and selects it.
        /// </summary>
        public Control AddNewControl(string kind, Point location)
        {
            string name = _controlCounter.GetNextName(kind);
            // The counter may issue a name that a control loaded from a file already uses, so
            // further names are drawn until one is free.
            while (_page.Controls.OfType<IScriptName>().Any(c => c.GetScriptName() == name))
                name = _controlCounter.GetNextName(kind);
            Control control = ControlFactory.CreateControl(kind, string.Empty, name);
            // An unknown kind yields null, and nothing is added or recorded.
            if (control == null)
                return null;

            // NSIS controls get styles; other platforms get anchors.
            if (_platform == DesignerPlatform.Nsis)
                ControlContainer.SetControlStyleExStyle(control);
            else
                ControlContainer.SetControlAnchors(control);

            if (ControlContainer.SnapGrid)
                location = new Point(ControlLayout.Snap(location.X, ControlContainer.GridSize), ControlLayout.Snap(location.Y, ControlContainer.GridSize));
            control.Location = location;
            // The control is shown and selected first, then recorded as a single creation in the
            // history.
            PutControl(control);
            _undoManager.CreateControl(control);
            return control;
        }

        /// <summary>
        /// Adds the control to the page and selects it.
        /// </summary>
        private void PutControl(Control control)
        {
            _page.Controls.Add(control);
            PropertyWindow.EnumerateControls(_page);
            SelectControl(control, false);
            PageChanged();
        }

        private void RemoveControl(Control control)
        {
            // When the removed control was the only one selected, the selection falls back to the
            // page.
            _selection.Remove(control);
            _page.Controls.Remove(control);
            if (_selection.Count == 0)
                _selection.Add(_page);
            PropertyWindow.EnumerateControls(_page);
            PropertyWindow.SelectObject(_selection[0], _platform);
            PageChanged();
        }

        /// <summary>
        /// Windows message numbers: the keyboard range, and the mouse range from mouse-move to the
        /// last mouse message.
        /// </summary>
        private const int WM_KEYFIRST = 0x0100, WM_KEYDOWN = 0x0100, WM_KEYLAST = 0x0109, WM_MOUSEMOVE = 0x0200,
            WM_LBUTTONDOWN = 0x0201, WM_LBUTTONUP = 0x0202, WM_LBUTTONDBLCLK = 0x0203, WM_RBUTTONDOWN = 0x0204, WM_MOUSELAST = 0x020E;

        /// <summary>
        /// Controls on the page are designed, never operated: no mouse or key message for one of
        /// them, or for a part inside it, reaches it. A press selects and drags it instead, and a
        /// key works as if the page had it: MessageFilter's keys, then the menu's shortcuts, then
        /// this window's key preview.
        /// </summary>
        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            bool key = m.Msg >= WM_KEYFIRST && m.Msg <= WM_KEYLAST;
            // Only keyboard and mouse messages are handled, and only while a page is shown.
            if (_page == null || !key && (m.Msg < WM_MOUSEMOVE || m.Msg > WM_MOUSELAST))
                return false;
            // Climbs from the window that got the message to the direct child of the page;
            // messages for the page itself or for anything outside it pass through untouched.
            Control control = Control.FromHandle(m.HWnd);
            while (control != null && control.Parent != _page)
                control = control.Parent;
            if (control == null)
                return false;

            if (key)
            {
                // The key is retargeted at the page so the chain below treats it as the page's
                // key.
                m.HWnd = _page.Handle;
                // Keys reach MessageFilter's handling first, then key-down goes to the menu
                // shortcuts with the current modifiers, and anything still unhandled goes to the
                // key preview.
                if (!new MessageFilter().PreFilterMessage(ref m) && !(m.Msg == WM_KEYDOWN && ProcessCmdKey(ref m, (Keys)m.WParam.ToInt32() | ModifierKeys)))
                    ProcessKeyPreview(ref m);
            }
            else if (m.Msg == WM_LBUTTONDOWN || m.Msg == WM_LBUTTONDBLCLK || m.Msg == WM_RBUTTONDOWN)
            {
                // A double-click counts as a left press; capture keeps mouse-move and button-up
                // messages coming while the mouse leaves the control.
                Control_MouseDown(control, m.Msg == WM_RBUTTONDOWN ? MouseButtons.Right : MouseButtons.Left);
                control.Capture = true;
            }
            else if (m.Msg == WM_MOUSEMOVE)
                Drag();
            else if (m.Msg == WM_LBUTTONUP)
            {
                control.Capture = false;
                EndDrag();
            }
            // Handled messages are swallowed, so the designed control never reacts itself.
            return true;
        }

        private void Control_MouseDown(Control control, MouseButtons button)
        {
            _page.Focus();

            // Ctrl-click only toggles the control in the selection and starts no drag.
            if (ModifierKeys == Keys.Control)
            {
                SelectControl(control, true);
                return;
            }

            // Pressing an already selected control keeps the multiple selection, so the whole
            // group moves together.
            if (!_selection.Contains(control))
                SelectControl(control, false);

            // Only the left button drags; the page is never part of a group move.
            if (button == MouseButtons.Left)
                BeginDrag(TrackerHit.hitMiddle, _selection.Where(c => c != _page));
        }

        private void Page_MouseDown(object sender, MouseEventArgs e)
        {
            _page.Focus();

            foreach (Control control in _selection.Where(c => c != _page))
            {
                // Only resize handles are tested here; presses on a control's body come through
                // the message filter instead.
                TrackerHit hit = new RectTracker(control.Bounds).HitTest(e.Location);
                if (hit != TrackerHit.hitNothing && hit != TrackerHit.hitMiddle)
                {
                    BeginDrag(hit, new[] { control });
                    return;
                }
            }

            // A press on empty page space selects the page.
            SelectControl(_page, false);
        }

        private void Page_MouseMove(object sender, MouseEventArgs e)
        {
            if (_dragHit != TrackerHit.hitNothing)
            {
                Drag();
                return;
            }

            // When handles overlap, the last selected control's handle decides the cursor.
            TrackerHit hover = TrackerHit.hitNothing;
            foreach (Control control in _selection.Where(c => c != _page))
            {
                TrackerHit hit = new RectTracker(control.Bounds).HitTest(e.Location);
                if (hit != TrackerHit.hitNothing && hit != TrackerHit.hitMiddle)
                    hover = hit;
            }
            _page.Cursor = RectTracker.GetCursor(hover);
        }

        private void Page_Paint(object sender, PaintEventArgs e)
        {
            foreach (Control control in _selection.Where(c => c != _page))
                new RectTracker(control.Bounds).Draw(e.Graphics);
        }

        private void PageArea_Paint(object sender, PaintEventArgs e)
        {
            if (_page == null)
                return;

            // Refreshed because the page may have moved or been resized since the last paint.
            _pageTracker.m_rect = _page.Bounds;
            _pageTracker.Draw(e.Graphics);
        }

        private void PageArea_MouseDown(object sender, MouseEventArgs e)
        {
            if (_page == null)
                return;

            _pageTracker.m_rect = _page.Bounds;
            TrackerHit hit = _pageTracker.HitTest(e.Location);
            // Any hit, the middle included, drags or resizes the page as a whole.
            if (hit != TrackerHit.hitNothing)
                BeginDrag(hit, new Control[] { _page });
        }

        private void PageArea_MouseMove(object sender, MouseEventArgs e)
        {
            if (_dragHit != TrackerHit.hitNothing)
            {
                Drag();
                return;
            }

            if (_page == null)
                return;

            _pageTracker.m_rect = _page.Bounds;
            _pageArea.Cursor = RectTracker.GetCursor(_pageTracker.HitTest(e.Location));
        }

        private void BeginDrag(TrackerHit hit, IEnumerable<Control> controls)
        {
            _dragHit = hit;
            _dragStart = Cursor.Position;
            _dragBounds = controls.ToDictionary(c => c, c => c.Bounds);
        }

        /// <summary>
        /// Moves or resizes the dragged controls by how far the mouse has gone, snapped to the
        /// grid when snapping is on.
        /// </summary>
        private void Drag()
        {
            // Stops once the left button is no longer held, even if the button-up message was
            // missed.
            if (_dragHit == TrackerHit.hitNothing || MouseButtons != MouseButtons.Left)
                return;

            Point position = Cursor.Position;
            foreach (KeyValuePair<Control, Rectangle> dragged in _dragBounds)
            {
                // Example: started at 100,100 and now at 107,95 gives offsets 7 and -5 applied to
                // the start bounds.
                Rectangle bounds = RectTracker.Track(dragged.Value, _dragHit, position.X - _dragStart.X, position.Y - _dragStart.Y);
                // The page's own bounds are never snapped to the grid.
                if (ControlContainer.SnapGrid && dragged.Key != _page)
                    bounds = ControlLayout.SnapToGrid(bounds, _dragHit, ControlContainer.GridSize);
                dragged.Key.Bounds = bounds;
            }
            RefreshTrackers();
        }

        /// <summary>
        /// A move or resize that ends is one change in the history.
        /// </summary>
        private void EndDrag()
        {
            if (_dragHit == TrackerHit.hitNothing)
                return;

            // Cleared before recording, so a second button-up does nothing.
            _dragHit = TrackerHit.hitNothing;
            RecordBounds(_dragBounds);
        }

        /// <summary>
        /// Records the moves and resizes of the controls against their earlier bounds, then shows
        /// the change.
        /// </summary>
        private void RecordBounds(Dictionary<Control, Rectangle> before)
        {
            bool changed = false;
            foreach (KeyValuePair<Control, Rectangle> control in before)
            {
                // Location and size are recorded as separate history entries against the bounds
                // from before the change.
                if (control.Key.Location != control.Value.Location)
                {
                    _undoManager.ApplyChange(control.Key, UndoChange.Location, "Location", control.Value.Location, control.Key.Location);
                    changed = true;
                }
                if (control.Key.Size != control.Value.Size)
                {
                    _undoManager.ApplyChange(control.Key, UndoChange.Size, "Size", control.Value.Size, control.Key.Size);
                    changed = true;
                }
            }

            // A press without any movement records nothing and leaves the changed flag as it was.
            if (changed)
                PageChanged();
        }

        private void RefreshTrackers()
        {
            if (_page != null)
                _page.Invalidate();
            _pageArea.Invalidate();
        }

        /// <summary>
        /// The arrow keys move the selected controls by one pixel, with Ctrl or Shift they resize
        /// them.
        /// </summary>
        private void Page_OnSetKey(SetKeyEventArgs e)
        {
            // F1 opens the platform help for the type of the first selected control, or of the
            // page when nothing is selected.
            if (e.Key == KeyEvent.F1)
            {
                Control selected = _selection.Count > 0 ? _selection[0] : _page;
                HelpLibrary().ShowHelpForKeyword(new Scriptomator(_platform).GetControlTypeName(PropertyWindow.GetObjectScriptValues(selected, _platform)));
                return;
            }

            // Left and Right set dx, Up and Down set dy; any other key does nothing.
            int dx = e.Key == KeyEvent.Left ? -1 : e.Key == KeyEvent.Right ? 1 : 0;
            int dy = e.Key == KeyEvent.Up ? -1 : e.Key == KeyEvent.Down ? 1 : 0;
            if (dx == 0 && dy == 0)
                return;

            ChangeSelectionBounds(controls =>
            {
                foreach (Control control in controls)
                {
                    // Resizing keeps both dimensions at 1 pixel or more.
                    if (e.ShiftCtrl)
                        control.Size = new Size(Math.Max(1, control.Width + dx), Math.Max(1, control.Height + dy));
                    else
                        control.Location = new Point(control.Left + dx, control.Top + dy);
                }
            });
        }

        private void AlignSelection(ControlAlign align)
        {
            ChangeSelectionBounds(controls => ControlLayout.Align(controls, align));
        }

        private void MakeSelectionSameSize(ControlSameSize sameSize)
        {
            ChangeSelectionBounds(controls => ControlLayout.SameSize(controls, sameSize));
        }

        /// <summary>
        /// Moves or resizes the selected controls, the page left out, and records what changed.
        /// </summary>
        private void ChangeSelectionBounds(Action<List<Control>> change)
        {
            // The bounds are snapshotted before the change so RecordBounds can compare against
            // them.
            List<Control> controls = _selection.Where(c => c != _page).ToList();
            Dictionary<Control, Rectangle> before = controls.ToDictionary(c => c, c => c.Bounds);
            change(controls);
            RecordBounds(before);
        }

        /// <summary>
        /// Selects the control, or with toggle adds it to the selection or takes it out.
        /// </summary>
        public void SelectControl(Control control, bool toggle)
        {
            if (toggle && control != _page)
            {
                // A toggle always takes the page out, and selecting the last control a second time
                // leaves the page selected again.
                _selection.Remove(_page);
                if (!_selection.Remove(control))
                    _selection.Add(control);
                if (_selection.Count == 0)
                    _selection.Add(_page);
            }
            else
            {
                _selection.Clear();
                // A null control leaves the selection empty and clears the property window.
                if (control != null)
                    _selection.Add(control);
            }

            PropertyWindow.SelectObject(_selection.Count > 0 ? _selection[0] : null, _platform);
            RefreshTrackers();
        }

        private void PropertyWindow_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            // A check list reports its own change; the grid's report of the same edit is not
            // recorded again.
            bool fromCheckList = e.ChangedItem is PropertyGridItem;
            if (sender is Control && (fromCheckList || !(e.ChangedItem.Value is GridCheckBoxList)))
            {
                // A check list names the property by its label; the grid names it by its
                // descriptor.
                string property = fromCheckList ? e.ChangedItem.Label : e.ChangedItem.PropertyDescriptor.Name;
                _undoManager.ApplyChange((Control)sender, UndoChange.Property, property, e.OldValue, e.ChangedItem.Value);
            }

            PageChanged();
        }

        #endregion

        #region Undo and clipboard

        // The history lists what can be undone above its separator and what can be redone below
        // it; with nothing there the design stays unchanged.
        public void Undo(int id)
        {
            // The separator sits after the undoable entries, so an index above 0 means at least
            // one of them exists; an empty list gives -1 and nothing happens.
            if (_history.Items.IndexOf(RedoSeparator) > 0)
            {
                _undoManager.Undo(id);
                PageChanged();
            }
        }

        public void Redo(int id)
        {
            // The separator is not last only when at least one redoable entry follows it.
            if (_history.Items.IndexOf(RedoSeparator) < _history.Items.Count - 1)
            {
                _undoManager.Redo(id);
                PageChanged();
            }
        }

        private void UndoManager_AfterControlPaste(Control control)
        {
            PutControl(control);
        }

        private void UndoManager_AfterPerformChange(List<UndoItem> undoChanges, List<UndoItem> redoChanges)
        {
            // The whole list is rebuilt from the two lists the undo manager hands over, with the
            // separator between them.
            _history.BeginUpdate();
            _history.Items.Clear();
            foreach (UndoItem item in undoChanges)
                _history.Items.Add(item);
            _history.Items.Add(RedoSeparator);
            foreach (UndoItem item in redoChanges)
                _history.Items.Add(item);
            _history.EndUpdate();
        }

        private const string RedoSeparator = "---------- undone (to redo) ----------";

        private void History_DoubleClick(object sender, EventArgs e)
        {
            UndoItem item = _history.SelectedItem as UndoItem;
            if (item == null)
                return;

            // An entry above the separator is undone and one below it is redone, each by its id.
            if (_history.SelectedIndex < _history.Items.IndexOf(RedoSeparator))
                Undo(item.Id);
            else
                Redo(item.Id);
        }

        // The designer's own clipboard, a snapshot for each selected control: Mono's cannot carry
        // a control's snapshot.
        private List<IDataObject> _clipboard;

        public void CopySelection()
        {
            // The page is never copied, and an empty selection keeps the previous clipboard.
            List<IDataObject> copies = _selection.Where(c => c != _page).Select(ControlFactory.CopyControl2Ido).ToList();
            if (copies.Count > 0)
                _clipboard = copies;
        }

        public void CutSelection()
        {
            CopySelection();
            DeleteSelection();
        }

        public void DeleteSelection()
        {
            // A copy of the list is taken because RemoveControl changes the selection while the
            // loop runs.
            foreach (Control control in _selection.Where(c => c != _page).ToList())
            {
                // The deletion is recorded before the control leaves the page.
                _undoManager.DeleteControl(control);
                RemoveControl(control);
            }
        }

        /// <summary>
        /// Puts a copy of each control on the clipboard on the page, each one change in the history.
        /// </summary>
        public List<Control> Paste()
        {
            var pasted = new List<Control>();
            if (_page == null || _clipboard == null)
                return pasted;

            // Snapshots that give no control are skipped.
            foreach (Control control in _clipboard.Select(copy => ControlFactory.GetControlFromIdo(copy, true, _page)).Where(c => c != null))
            {
                PutControl(control);
                _undoManager.CreateControl(control);
                pasted.Add(control);
            }
            return pasted;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Delete removes controls only while the page or the toolbox has focus, so the key
            // still edits text in the property grid.
            if (e.KeyCode == Keys.Delete && _page != null && (_page.ContainsFocus || _toolBox.ContainsFocus))
            {
                DeleteSelection();
                e.Handled = true;
            }
        }

        #endregion

        #region Files

        private void menuItemOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = DesignFilter })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    OpenFile(dialog.FileName);
            }
        }

        private void menuItemOpenRecent_Click(object sender, EventArgs e)
        {
            // The menu item's Tag holds the file path.
            OpenFile((string)((MenuItem)sender).Tag);
        }

        private void menuItemImport_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "InstallOptions dialogs (*.ini)|*.ini|All files (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    ImportIni(dialog.FileName);
            }
        }

        private const string DesignFilter = "Install Designer pages (*.json)|*.json|All files (*.*)|*.*";

        /// <summary>
        /// Opens the designer file as the page shown; an .ini file is imported.
        /// </summary>
        public bool OpenFile(string fileName)
        {
            // The extension is compared without regard to case.
            if (string.Equals(Path.GetExtension(fileName), ".ini", StringComparison.OrdinalIgnoreCase))
                return ImportIni(fileName);

            // Read first only to learn the platform; a null result means the file is no designer
            // page, and the current page stays shown.
            ContainerSerializer design = Common.JsonSerializer.ReadFromJsonFile<ContainerSerializer>(fileName);
            if (design == null)
            {
                MessageBox.Show(this, string.Format("The file {0} holds no Install Designer page.", fileName), EvaluationInfo.coInstallDesigner,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            ControlContainer page = CreatePage(design.Platform);
            string containerName;
            // A partial read still shows the page, after a warning.
            if (!page.Open(fileName, out containerName))
                MessageBox.Show(this, string.Format("The file {0} could not be read whole; the page shows what was read.", fileName),
                    EvaluationInfo.coInstallDesigner, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            ShowPage(page, design.Platform);
            _fileName = fileName;
            AddRecentFile(fileName);
            UpdateTitle();
            return true;
        }

        /// <summary>
        /// Opens the file on the window's own thread; another thread may call it.
        /// </summary>
        public void OpenFileOnUiThread(string fileName)
        {
            // Queued to the window's thread and returns at once; the window is brought to the
            // front even when no file is given.
            BeginInvoke(new Action(() =>
            {
                Activate();
                if (!string.IsNullOrEmpty(fileName))
                    OpenFile(fileName);
            }));
        }

        /// <summary>
        /// Shows an InstallOptions INI dialog as a new NSIS page with unsaved changes.
        /// </summary>
        public bool ImportIni(string fileName)
        {
            IniImporter importer = new IniImporter();
            if (!importer.ReadIniDialog(fileName))
            {
                MessageBox.Show(this, string.Format("The file {0} holds no InstallOptions dialog.", fileName), EvaluationInfo.coInstallDesigner,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            ControlContainer page = CreatePage(DesignerPlatform.Nsis);
            string containerName;
            // Imported controls always make up an NSIS page.
            page.OpenContainer(importer.GetControls(), true, out containerName);
            ShowPage(page, DesignerPlatform.Nsis);
            _fileName = null;
            // An import has no file yet, so it starts unsaved.
            SetChanged(true);
            return true;
        }

        /// <summary>
        /// Writes the design and, beside it, its script (.nsh or .iss); asks for a file when the
        /// page has none or saveAs is set.
        /// </summary>
        public bool Save(bool saveAs)
        {
            if (_page == null)
                return false;

            string fileName = _fileName;
            if (saveAs || string.IsNullOrEmpty(fileName))
            {
                using (SaveFileDialog dialog = new SaveFileDialog { Filter = DesignFilter, DefaultExt = "json" })
                {
                    // Cancelling the dialog returns false, which also stops CompilePage.
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                        return false;
                    fileName = dialog.FileName;
                }
            }

            return SaveAs(fileName);
        }

        public bool SaveAs(string fileName)
        {
            // The page writes both the design and the script next to it.
            if (!_page.Save(fileName, ScriptFileName(fileName)))
            {
                MessageBox.Show(this, string.Format("The page could not be saved to {0}.", fileName), EvaluationInfo.coInstallDesigner,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // The file name is kept only after a successful write.
            _fileName = fileName;
            AddRecentFile(fileName);
            SetChanged(false);
            UpdateTitle();
            return true;
        }

        /// <summary>
        /// The script saved beside the design: the same name, .nsh for NSIS, .iss for Inno Setup.
        /// </summary>
        public string ScriptFileName(string designerFile)
        {
            // For NSIS, page.json gives page.nsh; for Inno Setup, page.iss.
            return Path.ChangeExtension(designerFile, _platform == DesignerPlatform.Nsis ? ".nsh" : ".iss");
        }

        private void AddRecentFile(string fileName)
        {
            _openRecentList.FileOpened(fileName);
            // The list is written to the configuration and the menu is rebuilt after every open or
            // save.
            AppConfigHelper.WriteRoF(_openRecentList);
            _openRecentList.UpdateMenu(_menuRecent, menuItemOpenRecent_Click);
        }

        private void SetChanged(bool changed)
        {
            // UiChange is raised only when the flag actually flips.
            if (_changed == changed)
                return;

            _changed = changed;
            UiChange?.Invoke(new UiChangeEventArgs(changed));
        }

        private void UpdateTitle()
        {
            // The file name, or Untitled for a page that has never been saved, then a star while
            // there are unsaved changes, then the program's name; with no page, only the program's
            // name.
            string name = _fileName == null ? (_page == null ? null : "Untitled") : Path.GetFileName(_fileName);
            Text = name == null ? EvaluationInfo.coInstallDesigner
                : string.Format("{0}{1} - {2}", name, _changed ? " *" : string.Empty, EvaluationInfo.coInstallDesigner);
        }

        private void Files_DragEnter(object sender, DragEventArgs e)
        {
            // Without file data the effect stays at none, so the drop is refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
        }

        private void Files_DragDrop(object sender, DragEventArgs e)
        {
            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (files != null && files.Length > 0)
                UiDragDrop?.Invoke(new UiDragDropEventArgs(files));
        }

        #endregion

        #region Compile

        /// <summary>
        /// Saves the page, then builds a test installer around it with the platform's compiler;
        /// the usage window shows the main script, a failure its error and line.
        /// </summary>
        public bool CompilePage(bool run)
        {
            // Save may ask for a file name; cancelling it stops the compile.
            if (_page == null || !Save(false))
                return false;

            string compilerPath = CompilerPath();
            // The compiler path must be set and the file must exist before anything is run.
            if (string.IsNullOrEmpty(compilerPath) || !File.Exists(compilerPath))
            {
                MessageBox.Show(this, string.Format("The {0} compiler is not set or not found ({1}).\nSet its path in Tools > Settings.",
                    ScriptPr.PlatformAsString(_platform), compilerPath), EvaluationInfo.coInstallDesigner, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            CompileDetails compileDetails = new CompileDetails
            {
                ScriptFile = ScriptFileName(_fileName),
                CompilerPath = compilerPath,
                DesignerPlatform = _platform,
                CustomPageFunctions = _page.GetPageFunctions(),
                Run = run
            };

            CompileResults compileResults;
            Cursor = Cursors.WaitCursor;
            // The wait cursor stays up for as long as the compiler runs.
            bool success = new CommonCompiler().CompileAndGetResults(compileDetails, out compileResults);
            Cursor = Cursors.Default;

            if (success)
            {
                using (UsageForm usageForm = new UsageForm(compileResults, compileDetails.ScriptFile))
                    usageForm.ShowDialog(this);
            }
            else
            {
                MessageBox.Show(this, string.Format("The {0} compiler reported an error on line {1}:\n\n{2}",
                    ScriptPr.PlatformAsString(_platform), compileResults.ErrorLine, compileResults.ErrorText),
                    EvaluationInfo.coInstallDesigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return success;
        }

        #endregion

        /// <summary>
        /// The compiler path of the page's platform from the settings.
        /// </summary>
        private string CompilerPath()
        {
            // Each platform keeps its own compiler path in the settings.
            return SettingsManager.Instance.LoadString(
                _platform == DesignerPlatform.Nsis ? SettingsPath.Nsis : SettingsPath.InnoSetup, SettingsValues.CompilerPath);
        }

        /// <summary>
        /// The help of the page's platform: the help file beside its compiler.
        /// </summary>
        public veldaTra.Common.ChmHelpLibrary HelpLibrary()
        {
            string compilerPath = CompilerPath();
            // With no compiler path set, the help library gets an empty directory; the second
            // argument is true only for Inno Setup.
            return new veldaTra.Common.ChmHelpLibrary(string.IsNullOrEmpty(compilerPath) ? string.Empty : Path.GetDirectoryName(compilerPath),
                _platform == DesignerPlatform.InnoSetup);
        }
    }
}
