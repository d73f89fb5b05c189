/*
 * A search box user control that raises OnSearch after typing pauses, or at once when Enter is
 * pressed. Each text change restarts a 300 ms timer, and its tick raises the event with the
 * current text. A gray "X" label over the right edge clears the text when clicked and is visible
 * only while the box has text. ClearSearch empties the box with both the event and the text
 * handler detached, so no search is scheduled.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace InstallDesigner.Common
{
    public delegate void OnSearch(string filter);

    public class SearchEditBox : UserControl
    {
        // warning!!! very magical API use :)
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        extern static int SendMessage(IntPtr hWnd, int msg, int wParam,
                                        [MarshalAs(UnmanagedType.LPWStr)] string lParam);
        /// <summary>
        /// Win32 edit-control message that sets gray hint text. Passing 1 as wParam keeps the hint
        /// visible while the box has focus.
        /// </summary>
        const int EM_SETCUEBANNER = 0x1501;
        /// <summary>
        /// Created on the first text change, and disposed and set to null by ClearSearch.
        /// </summary>
        Timer _typingTimer;

        private IContainer components = null;
        TextBox _tX;
        ContextMenuStrip contextMenuStrip1;
        Label _lX;

        // Allows the user to set the Cue text.
        public void SetCue(string text) { SendMessage(_tX.Handle, EM_SETCUEBANNER, 1, text); }

        public string SearchText { get { return _tX.Text; } }

        /// <summary>
        /// When false, ShowHideX keeps the X hidden whatever the text is.
        /// </summary>
        public bool ButtonTextClear { get; set; } = true;

        public event OnSearch OnSearch;

        public SearchEditBox()
        {
            InitializeComponent();
            this._tX.Resize += new System.EventHandler(this.PositionX);
            this._tX.TextChanged += new System.EventHandler(this.ShowHideX);

            _lX.AutoSize = true;
            _lX.Text = "X";
            _lX.ForeColor = System.Drawing.Color.Gray;
            _lX.Visible = false;
            _lX.Font = _tX.Font;
            _lX.Cursor = Cursors.Arrow;

            // Clearing the text here raises TextChanged, so a search with an empty string follows
            // 300 ms later.
            _lX.Click += (ss, ee) =>
            {
                ((Label)ss).Visible = false;
                _tX.Text = string.Empty;
            };

            // Both controls share one parent, so this keeps the label drawn above the text box.
            _lX.BringToFront();
        }

        /// <summary>
        /// Shows and hides the X icon as needed
        /// </summary>
        private void ShowHideX(object sender, EventArgs e)
        {
            _lX.Visible = (ButtonTextClear && !string.IsNullOrEmpty(_tX.Text));
        }

        /// <summary>
        /// Puts the icon in te right place when resizing or showing
        /// </summary>
        private void PositionX(object sender, EventArgs e)
        {
            // For example, a box 100 wide and 20 high with a 13-high label gives (85, 5), because
            // (20 - 13) / 2 uses integer division to give 3, plus 2.
            _lX.Location = new System.Drawing.Point(_tX.Width - 15, (_tX.Height - _lX.Height) / 2 + 2);
        }

        private void _tX_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (this.OnSearch != null)
                    this.OnSearch(this.SearchText);
            }
        }

        public void ClearSearch()
        {
            // A pending search is dropped with its timer; the next keystroke creates a new one.
            if (_typingTimer != null)
                _typingTimer.Dispose();
            _typingTimer = null;

            // Clear text box.
            var handle = this.OnSearch;
            // Detaching both handlers while the text is emptied stops any timer from starting.
            // ShowHideX stays attached, so the X still hides.
            this.OnSearch = null;
            _tX.TextChanged -= _tX_TextChanged;
            _tX.Text = string.Empty;
            this.OnSearch = handle;
            _tX.TextChanged += _tX_TextChanged;
        }

        private void _tX_TextChanged(object sender, EventArgs e)
        {
            // Built lazily and reused for every later keystroke until ClearSearch drops it.
            if (_typingTimer == null)
            {
                _typingTimer = new Timer();
                _typingTimer.Interval = 300;
                _typingTimer.Tick += handleTypingTimerTimeout;
            }

            // reset timer.
            _typingTimer.Stop();
            _typingTimer.Start();
        }

        private void handleTypingTimerTimeout(object sender, EventArgs e)
        {
            var timer = sender as Timer;
            if (timer == null)
                return;

            if (this.OnSearch != null)
                this.OnSearch(this.SearchText);

            // Stopping after raising the event keeps one pause from producing repeated searches.
            timer.Stop();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The timer is not added to components, so it is disposed here separately.
            if (disposing && _typingTimer != null)
                _typingTimer.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._tX = new TextBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._lX = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _tX
            // 
            this._tX.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._tX.Location = new System.Drawing.Point(1, 1);
            this._tX.Name = "_tX";
            this._tX.Size = new System.Drawing.Size(100, 20);
            this._tX.TabIndex = 0;
            this._tX.TextChanged += new System.EventHandler(this._tX_TextChanged);
            this._tX.KeyDown += new KeyEventHandler(this._tX_KeyDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // _lX
            // 
            this._lX.AutoSize = true;
            this._lX.BackColor = System.Drawing.SystemColors.Window;
            this._lX.Location = new System.Drawing.Point(87, 6);
            this._lX.Name = "_lX";
            this._lX.Size = new System.Drawing.Size(14, 13);
            this._lX.TabIndex = 2;
            this._lX.Text = "X";
            // 
            // SearchEditBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._lX);
            this.Controls.Add(this._tX);
            this.Name = "SearchEditBox";
            this.Size = new System.Drawing.Size(102, 22);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
