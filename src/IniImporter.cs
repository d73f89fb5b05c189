/*
 * Turns an INI dialog description into a designer container for the NSIS platform. ReadIniDialog
 * reads the section names through the Win32 profile API and requires a NumFields value in
 * Settings. It maps each other section with a recognised Type into a control with name, location,
 * size, text, length limits, flags and colour properties, and GetControls returns the result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using InstallDesigner.Scripts;

namespace InstallDesigner
{
    public class IniImporter
    {
        #region Private

        /// <summary>
        /// Filled by ReadIniDialog and returned by GetControls; null until an import passes its
        /// checks, and a later import that fails a check keeps the previous container.
        /// </summary>
        ContainerSerializer _ContainerSerializer;
        IniFile _IniFile;

        [DllImport("kernel32")]
        static extern uint GetPrivateProfileSectionNames(IntPtr pszReturnBuffer, uint nSize, string lpFileName);

        #endregion

        #region Public

        /// <summary>
        /// Returns false when the file has no sections, when Settings lacks NumFields, or when
        /// anything throws; in the last case the container may already be partly filled.
        /// </summary>
        public bool ReadIniDialog(string iniPath)
        {
            try
            {
                string[] sections = SectionNames(iniPath);

                _IniFile = new IniFile(iniPath);

                if (sections == null || sections.Length == 0)
                    return false;

                if (string.IsNullOrEmpty(_IniFile.Read("NumFields", "Settings")))
                    return false;

                _ContainerSerializer = new ContainerSerializer();
                _ContainerSerializer.Platform = DesignerPlatform.Nsis;
                _ContainerSerializer.Controls = new List<ControlSerializer>(sections.Length + 1);

                //===========

                List<ScriptPr> resScrDes = new List<ScriptPr>();

                resScrDes.Add(new Script_NamePr("nsDialogs", "---") { Value = "InstallOptionsDialog" });

                string title = _IniFile.Read("Title", "Settings");

                if (!string.IsNullOrEmpty(title))
                    resScrDes.Add(new TitlePr() { Value = title });

                //===========

                _ContainerSerializer.Designer = new ControlSerializer()
                {
                    Type = "nsDialogs",
                    Properties = resScrDes
                };

                //===========

                string[] controlTypes = { "Label", "Text", "Password", "ComboBox", "DropList", "ListBox", "CheckBox", "Button", "RadioButton", "Icon", "Bitmap", "GroupBox", "Link" };


                foreach (string section in sections)
                {
                    // Any section whose name contains Settings, in any case, is skipped, not only
                    // Settings itself.
                    if (section.IndexOf("Settings", StringComparison.OrdinalIgnoreCase) > -1)
                        continue;

                    //=======

                    string type = _IniFile.Read("Type", section);

                    if (string.IsNullOrEmpty(type))
                        continue;

                    //=======

                    bool found = false;

                    for (int i = 0; i < controlTypes.Length; i++)
                    {
                        // Matches when the INI type is contained in a known name,
                        // case-insensitively, and the first match in array order wins. Radio gives
                        // RadioButton, while Box gives ComboBox ahead of ListBox, CheckBox and
                        // GroupBox.
                        if (controlTypes[i].IndexOf(type, StringComparison.OrdinalIgnoreCase) > -1)
                        {
                            found = true;

                            type = controlTypes[i];

                            break;
                        }
                    }
                    
                    if (!found)
                        continue;

                    //==========

                    List<ScriptPr> res = new List<ScriptPr>();

                    // Name is the type plus the section name without "Field ", e.g. section Field
                    // 3 of type Text gives Text3.
                    res.Add(new Script_NamePr(type, "---") { Value = type + section.Replace("Field ", "") });

                    //---

                    string left = _IniFile.Read("Left", section);
                    string top = _IniFile.Read("Top", section);
                    Point loc = new Point(0, 0);
                    // Missing Left or Top keeps 0,0; a value failing int.Parse skips the location
                    // property, and loc stays 0,0 for the size below.
                    try
                    {
                        if (!string.IsNullOrEmpty(left) && !string.IsNullOrEmpty(top))
                        {
                            loc = new Point(int.Parse(left), int.Parse(top));
                        }
                        res.Add(new LocationPr() { Value = loc });
                    }
                    catch (Exception) { }

                    //---

                    string right = _IniFile.Read("Right", section);
                    string bottom = _IniFile.Read("Bottom", section);

                    if (!string.IsNullOrEmpty(right) && !string.IsNullOrEmpty(bottom))
                    {
                        try
                        {
                            // Reference dialog size: negative Right and Bottom count back from its
                            // far edges. E.g. Left 10, Top 20, Right -10, Bottom 50 give a corner
                            // of 440,50 and a size of 430 by 30; a zero or negative width or
                            // height adds no size.
                            Size s = new Size(450, 228);
                            Point p = new Point(int.Parse(right), int.Parse(bottom));
                            if (p.X < 0)
                                p.X = s.Width + p.X;
                            if (p.Y < 0)
                                p.Y = s.Height + p.Y;
                            Size size = new Size(p.X - loc.X, p.Y - loc.Y);
                            if (size.Width > 0 && size.Height > 0)
                                res.Add(new SizePr() { Value = size });
                        }
                        catch (Exception) { }
                    }

                    //---

                    string text = _IniFile.Read("Text", section);
                    if (!string.IsNullOrEmpty(text))
                        res.Add(new TextPr() { Value = text });

                    //---

                    string minlen = _IniFile.Read("MinLen", section);
                    if (!string.IsNullOrEmpty(minlen))
                        res.Add(new MinPr() { Value = minlen });

                    //---

                    string maxlen = _IniFile.Read("MaxLen", section);
                    if (!string.IsNullOrEmpty(maxlen))
                        res.Add(new MaxPr() { Value = maxlen });

                    //---

                    string flags = _IniFile.Read("Flags", section);
                    if (!string.IsNullOrEmpty(flags))
                    {
                        // Flags is searched for substrings, so each recognised word adds its
                        // property regardless of order or separators.
                        if (flags.IndexOf("READONLY", StringComparison.OrdinalIgnoreCase) > -1)
                            res.Add(new ReadOnlyPr() { Value = true });
                        if (flags.IndexOf("MULTILINE", StringComparison.OrdinalIgnoreCase) > -1)
                            res.Add(new MultilinePr() { Value = true });
                        if (flags.IndexOf("RESIZETOFIT", StringComparison.OrdinalIgnoreCase) > -1)
                            res.Add(new StretchedPr() { Value = true });
                    }

                    //---

                    string color = _IniFile.Read("TxtColor", section);
                    if (!string.IsNullOrEmpty(color))
                    {
                        // The colour text goes through the Color converter, but the raw string is
                        // what gets stored; if conversion throws, the outer catch ends the import
                        // with false.
                        TypeConverter converter = TypeDescriptor.GetConverter(typeof(Color));
                        Color result = Color.Black;

                        if (color.GetType() == typeof(string))
                        {
                            result = (Color)converter.ConvertFromString(color.ToString());
                        }

                        res.Add(new ForeColorPr("LinkColor") { Value = color });
                    }

                    //===========

                    _ContainerSerializer.Controls.Add(new ControlSerializer()
                    {
                        Type = type,
                        Properties = res
                    });
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns whatever the last import left, which is null before any import passes its
        /// checks.
        /// </summary>
        public ContainerSerializer GetControls()
        {
            return _ContainerSerializer;
        }

        #endregion


        #region Static
        /// <summary>
        /// Returns the section names, or null when the API reports none, e.g. for a missing or
        /// empty file. Names come back as null-separated ANSI strings, and the count excludes the
        /// final terminator, so one trailing separator is trimmed before splitting: A\0B\0 becomes
        /// A\0B, then A and B.
        /// </summary>
        public static string[] SectionNames(string path)
        {
            path = Path.GetFullPath(path);
            // Buffer size in bytes passed to the API; the memory is freed on both return paths.
            uint maxsize = 32767;
            IntPtr pReturnedString = Marshal.AllocCoTaskMem((int)maxsize);
            uint bytesReturned = GetPrivateProfileSectionNames(pReturnedString, maxsize, path);
            if (bytesReturned == 0)
            {
                Marshal.FreeCoTaskMem(pReturnedString);
                return null;
            }

            string local = Marshal.PtrToStringAnsi(pReturnedString, (int)bytesReturned).ToString();
            Marshal.FreeCoTaskMem(pReturnedString);

            return local.Substring(0, local.Length - 1).Split('\0');
        }
        #endregion
    }
}
