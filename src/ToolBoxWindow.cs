using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace InstallDesigner
{
    /// <summary>
    /// One tool in the toolbox: its caption and the name that ControlFactory.CreateControl takes.
    /// </summary>
    public class ToolBoxItem
    {
        public ToolBoxItem(string caption, string controlName)
        {
            Caption = caption;
            ControlName = controlName;
        }

        public string Caption { get; set; }

        public string ControlName { get; set; }

        public override string ToString()
        {
            return Caption;
        }
    }

    /// <summary>
    /// A group of tools under a caption that opens and closes with a click.
    /// </summary>
    public class ToolBoxTab
    {
        public ToolBoxTab(string caption)
        {
            Caption = caption;
            Items = new List<ToolBoxItem>();
            Opened = true;
        }

        public string Caption { get; set; }

        public List<ToolBoxItem> Items { get; private set; }

        public bool Opened { get; set; }
    }

    /// <summary>
    /// The toolbox: tabs of tools drawn one a row. Dragging a tool hands its control name, as
    /// text, to whatever it is dropped on.
    /// </summary>
    public class ToolBoxWindow : Control
    {
        private const int RowHeight = 22;

        private readonly List<ToolBoxTab> _tabs = new List<ToolBoxTab>();
        private ToolBoxItem _selectedItem;
        private Point _mouseDownPoint;
        private object _pressed;

        public ToolBoxWindow()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = SystemColors.Window;
        }

        public List<ToolBoxTab> Tabs
        {
            get { return _tabs; }
        }

        /// <summary>
        /// The tab or tool drawn at the point, or null.
        /// </summary>
        public object HitTest(Point point)
        {
            int row = point.Y / RowHeight;
            foreach (ToolBoxTab tab in _tabs)
            {
                if (row-- == 0)
                    return tab;
                if (!tab.Opened)
                    continue;
                foreach (ToolBoxItem item in tab.Items)
                {
                    if (row-- == 0)
                        return item;
                }
            }
            return null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int y = 0;
            using (Font bold = new Font(Font, FontStyle.Bold))
            {
                foreach (ToolBoxTab tab in _tabs)
                {
                    Rectangle row = new Rectangle(0, y, Width, RowHeight);
                    e.Graphics.FillRectangle(SystemBrushes.Control, row);
                    TextRenderer.DrawText(e.Graphics, (tab.Opened ? "- " : "+ ") + tab.Caption, bold, row, SystemColors.ControlText, TextFormatFlags.VerticalCenter);
                    y += RowHeight;
                    if (!tab.Opened)
                        continue;
                    foreach (ToolBoxItem item in tab.Items)
                    {
                        row = new Rectangle(0, y, Width, RowHeight);
                        bool selected = item == _selectedItem;
                        if (selected)
                            e.Graphics.FillRectangle(SystemBrushes.Highlight, row);
                        row.X += 16;
                        TextRenderer.DrawText(e.Graphics, item.Caption, Font, row, selected ? SystemColors.HighlightText : ForeColor, TextFormatFlags.VerticalCenter);
                        y += RowHeight;
                    }
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            _mouseDownPoint = e.Location;
            _pressed = HitTest(e.Location);

            ToolBoxTab tab = _pressed as ToolBoxTab;
            if (tab != null)
            {
                tab.Opened = !tab.Opened;
                _pressed = null;
            }
            else if (_pressed != null)
            {
                _selectedItem = (ToolBoxItem)_pressed;
            }
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            ToolBoxItem item = _pressed as ToolBoxItem;
            if (item == null || e.Button != MouseButtons.Left)
                return;

            Size drag = SystemInformation.DragSize;
            if (Math.Abs(e.X - _mouseDownPoint.X) < drag.Width && Math.Abs(e.Y - _mouseDownPoint.Y) < drag.Height)
                return;

            _pressed = null;
            DoDragDrop(item.ControlName, DragDropEffects.Copy);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _pressed = null;
        }
    }
}
