/*
 * Wraps a WinForms PictureBox so a PropertyGrid can edit its script settings and preview a
 * picture. Besides the name, event and style properties shared with the other wrappers, it has a
 * FileName that loads an image from disk and a Stretched flag that drives SizeMode. Both keep
 * their values in private fields and change the base control in their setters. Loading a file
 * turns stretching on, so setting FileName after Stretched overrides an earlier false.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;

using InstallDesigner.Common;

namespace InstallDesigner.Controls
{
    public class ScriptPictureBox : PictureBox, IScriptName
    {
        /// <summary>
        /// These fields back FileName and Stretched and are written only through setFileName and
        /// setStretched.
        /// </summary>
        private String _fileName;
        private Boolean _stretched;

        [Browsable(true)]
        [Category("General")]
        [Description("Name of the control (used e.g. for naming Events and Variables.")]
        [DisplayName("Name")]
        public string Script_Name
        {
            get;
            set;
        }

        [Browsable(true)]
        [Category("Events")]
        [Description("Event that occurs when the control is clicked by the mouse.")]
        [DisplayName("OnClick")]
        [TypeConverterAttribute(typeof(OnClickConverter))]
        public string Script_OnClick
        {
            get;
            set;
        }

        [Browsable(true)]
        [Category("Events (Advanced)")]
        [Description("The Body of the OnClick event declared above.")]
        [DisplayName("OnClickBody")]
        [Editor(typeof(ScriptEditor), typeof(UITypeEditor))]
        public ScriptData Script_OnClickBody
        {
            get;
            set;
        }

        [Browsable(true)]
        [Category("Events")]
        [Description("Event that occurs when the control is double clicked by the mouse.")]
        [DisplayName("OnDblClick")]
        [TypeConverterAttribute(typeof(OnClickConverter))]
        public string OnDblClick
        {
            get;
            set;
        }

        [Browsable(true)]
        [Category("Events (Advanced)")]
        [Description("The Body of the OnDblClick event declared above.")]
        [DisplayName("OnDblClickBody")]
        [Editor(typeof(ScriptEditor), typeof(UITypeEditor))]
        public ScriptData OnDblClickBody
        {
            get;
            set;
        }

        [Browsable(true)]
        [Category("Events")]
        [Description("Event (notification) that occurs when the control is changed. The control's HWND will be waiting on its stack")]
        [DisplayName("OnChange")]
        [TypeConverterAttribute(typeof(OnClickConverter))]
        public string Script_OnChange
        {
            get;
            set;
        }

        [Browsable(true)]
        [Category("Events (Advanced)")]
        [Description("The Body of the OnChange event declared above.")]
        [DisplayName("OnChangeBody")]
        [Editor(typeof(ScriptEditor), typeof(UITypeEditor))]
        public ScriptData Script_OnChangeBody
        {
            get;
            set;
        }

        [Browsable(true)]
        [Category("General")]
        [DisplayName("Style")]
        [Description("Control's style.")]
        [Editor(typeof(GridCheckBoxListEditor), typeof(UITypeEditor))]
        public GridCheckBoxList Style
        {
            get;
            set;
        }

        [Browsable(true)]
        [Category("General")]
        [DisplayName("ExStyle")]
        [Description("Control's Ex Style.")]
        [Editor(typeof(GridCheckBoxListEditor), typeof(UITypeEditor))]
        public GridCheckBoxList ExStyle
        {
            get;
            set;
        }

        [Browsable(true)]
        [Category("General")]
        [DisplayName("Anchors")]
        [Description("Control's Anchors.")]
        [Editor(typeof(GridCheckBoxListEditor), typeof(UITypeEditor))]
        public GridCheckBoxList Anchors
        {
            get;
            set;
        }

        /// <summary>
        /// Starts null, because the constructor loads no picture. Paths are picked in the grid
        /// through BmpFileNameEditor.
        /// </summary>
        [Browsable(true)]
        [Category("General")]
        [Description("Path to the picture to display in the control.")]
        [DisplayName("FileName")]
        [Editor(typeof(BmpFileNameEditor), typeof(UITypeEditor))]
        public String FileName
        {
            get { return _fileName; }
            set { setFileName(value); }
        }

        /// <summary>
        /// The path is stored after loading, so if Bitmap throws FileName and Image keep the old
        /// picture.
        /// </summary>
        private void setFileName(string value)
        {
            // The file is read at assignment time, so the path must name an image that
            // System.Drawing can open at that moment.
            Image = new Bitmap(value);
            _fileName = value;
            SizeMode = PictureBoxSizeMode.StretchImage;
            // Keeps _stretched in step with the SizeMode just set. Without this the grid would
            // show Stretched as false over a stretched picture.
            Stretched = true;
        }

        [Browsable(true)]
        [Category("General")]
        [Description("Sets whether picture is stretched inside the control.")]
        [DisplayName("Stretched")]
        public Boolean Stretched
        {
            get { return _stretched; }
            set { setStretched(value); }
        }

        /// <summary>
        /// Maps the flag to two SizeMode values: true gives StretchImage and false gives Normal. A
        /// SizeMode set directly on the control is not reflected back into _stretched.
        /// </summary>
        private void setStretched(bool value)
        {
            _stretched = value;
            if (_stretched)
            {
                SizeMode = PictureBoxSizeMode.StretchImage;
            }
            else
            {
                SizeMode = PictureBoxSizeMode.Normal;
            }
        }

        /// <summary>
        /// Seeds the names and Text only. No image is loaded and _stretched stays false, matching
        /// the base control's Normal size mode.
        /// </summary>
        public ScriptPictureBox(string name)
        {
            Script_Name = name;
            Name = name;
            Text = name;
        }

        public string GetScriptName()
        {
            return Script_Name;
        }

        /// <summary>
        /// FileName is null until a picture is loaded, and string.Format writes null as empty text,
        /// so a fresh box named "pic1" gives pic1 : PictureBox ("").
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} : PictureBox (\"{1}\")", Name, FileName);
        }
    }
}
