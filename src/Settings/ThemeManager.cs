/*
 * Theme holds a color table indexed by ThemeColor, and DarkTheme and LightTheme fill it with nine
 * entries in the same order. ThemeManager chooses a theme from a flag and applies it to a form or
 * a user control. It walks one level of child controls and matches each control's exact type name
 * to a per-type method that sets its colors. For a light theme, both apply methods return at once,
 * so controls keep the colors they already have.
 */
using InstallDesigner.Properties;
using System.Drawing;
using WeifenLuo.WinFormsUI.Docking;

namespace InstallDesigner.Settings
{
    public class Theme
    {
        public bool IsDark;
        /// <summary>
        /// The order of entries must follow ThemeColor's integer values, because GetColor uses the
        /// enum value directly as the array position.
        /// </summary>
        public Color[] ThemeColors;

        /// <summary>
        /// Packed ARGB integers passed to Color.FromArgb(int) in DarkTheme.
        /// </summary>
        public const int coDarkBackColor = -14342875;
        public const int coGoldYellowColor = -13022;
        public const int coMenuHoverColor = -13421773;

        public Color GetColor(ThemeColor index)
        {
            // A ThemeColor value beyond the array's nine entries throws IndexOutOfRangeException.
            return ThemeColors[(int)index];
        }
    }

    public class DarkTheme : Theme
    {
        public DarkTheme()
        {
            // Nine entries whose order is given by the trailing comments; inserting one shifts
            // every later lookup.
            ThemeColors = new Color[]
            {
                 Color.FromArgb(coDarkBackColor),       //ToolWindowCaptionActive       
                Color.White,                            //ToolWindowCaptionActiveText
                Color.FromArgb(coDarkBackColor),        //ToolWindowCaptionInactive
                Color.LightGray,                        //ToolWindowCaptionInactiveText
                Color.White,                            //FormText
                Color.FromArgb(coGoldYellowColor),      //TreeHighlight
				Color.FromArgb(coDarkBackColor),        //FormBack
                Color.LightGray,                        //TreeBack
                Color.FromArgb(coMenuHoverColor)        //MenuStripItem Hover
            };

            IsDark = true;
        }
    }

    public class LightTheme : Theme
    {
        public LightTheme()
        {
            // Same order as the dark table; the apply methods never read it, because they return
            // early when IsDark is false.
            ThemeColors = new Color[]
            {
                Color.LightGray,     //ToolWindowCaptionActive       
                Color.Black,            //ToolWindowCaptionActiveText
                Color.White,     //ToolWindowCaptionInactive
                Color.DarkBlue,         //ToolWindowCaptionInactiveText
                Color.Black,            //FormText
                Color.Navy,             //TreeHighlight
                Color.LightGray,                            //FormBack
                Color.Black,                            //TreeBack
                Color.LightGray                  //MenuStripItem Hover
            };
            IsDark = false;
        }
    }

    public class ThemeManager
    {
        /// <summary>
        /// Returns a fresh instance on each call, so callers that change ThemeColors affect only
        /// their own copy.
        /// </summary>
        public static Theme GetTheme(bool isDark)
        {
            if (isDark)
            {
                return new DarkTheme();
            }
            return new LightTheme();
        }

        #region Control Themes
        private static void ApplyControlTheme(System.Windows.Forms.TextBox textBox, Theme theme)
        {
            // Text boxes take their background from the TreeBack slot, not FormBack, so they stand
            // apart from the form behind them.
            textBox.BackColor = theme.GetColor(ThemeColor.TreeBack);
            textBox.ForeColor = theme.GetColor(ThemeColor.FormText);
        }
        private static void ApplyControlTheme(System.Windows.Forms.Label label, Theme theme)
        {
            label.BackColor = theme.GetColor(ThemeColor.FormBack);
            label.ForeColor = theme.GetColor(ThemeColor.FormText);
        }
        private static void ApplyControlTheme(System.Windows.Forms.LinkLabel linkLabel, Theme theme)
        {
            linkLabel.BackColor = theme.GetColor(ThemeColor.FormBack);
            // Both ForeColor and LinkColor take TreeHighlight, so link text and plain text share
            // one color.
            linkLabel.ForeColor = theme.GetColor(ThemeColor.TreeHighlight);
            linkLabel.LinkColor = theme.GetColor(ThemeColor.TreeHighlight);
        }
        private static void ApplyControlTheme(System.Windows.Forms.Form form, Theme theme)
        {
            form.BackColor = theme.GetColor(ThemeColor.FormBack);
            form.ForeColor = theme.GetColor(ThemeColor.FormText);
        }
        private static void ApplyControlTheme(System.Windows.Forms.CheckBox checkBox, Theme theme)
        {
            checkBox.BackColor = theme.GetColor(ThemeColor.FormBack);
            checkBox.ForeColor = theme.GetColor(ThemeColor.FormText);
        }
        private static void ApplyControlTheme(System.Windows.Forms.Button button, Theme theme)
        {
            // Buttons are reset to the system default colors instead of theme colors, so they keep
            // the standard look on dark forms.
            RemoveTheme(button);
        }
        private static void ApplyControlTheme(System.Windows.Forms.TreeView treeView, Theme theme)
        {
            treeView.BackColor = theme.GetColor(ThemeColor.FormBack);
            treeView.ForeColor = theme.GetColor(ThemeColor.FormText);
        }

        public static void RemoveTheme(System.Windows.Forms.Button button)
        {
            button.BackColor = System.Windows.Forms.Control.DefaultBackColor;
            button.ForeColor = System.Windows.Forms.Control.DefaultForeColor;
        }
        #endregion

        //For Forms
        public static void ApplyThemeForForm(System.Windows.Forms.Form form, Theme theme)
        {
            // Light themes change nothing, so the controls keep whatever colors they already have.
            if (!theme.IsDark)
            {
                return;
            }

            ApplyControlTheme(form, theme);
            // Only the form's direct children are visited; controls inside panels or group boxes
            // are not reached, because EnumerateControls does not recurse.
            EnumerateControls(theme, form.Controls);
        }

        //For User Controls
        public static void ApplyThemeForUserControl(System.Windows.Forms.UserControl userControl, Theme theme)
        {
            if (!theme.IsDark)
            {
                return;
            }

            // By default, the user control's own direct children are themed.
            System.Windows.Forms.Control.ControlCollection crll = userControl.Controls;

            foreach (object obj in userControl.Controls)
            {
                // The first control whose exact type is GroupBox replaces the collection, so only
                // that group's children are themed and the user control's other children are
                // skipped.
                if (obj.GetType().ToString() == "System.Windows.Forms.GroupBox")
                {
                    crll = (obj as System.Windows.Forms.GroupBox).Controls;
                    break;
                }
            }

            // The user control's own background is left unchanged; only the chosen child controls
            // are colored.
            EnumerateControls(theme, crll);
        }

        private static void EnumerateControls(Theme theme, System.Windows.Forms.Control.ControlCollection allControls)
        {
            foreach (object obj in allControls)
            {
                // Compares the full runtime type name, so subclasses such as a custom TextBox, and
                // other types such as panels, match no case and are skipped; a LinkLabel matches
                // its own case rather than Label's.
                switch (obj.GetType().ToString())
                {
                    case "System.Windows.Forms.TextBox":
                        ApplyControlTheme((System.Windows.Forms.TextBox)obj, theme);
                        break;
                    case "System.Windows.Forms.Label":
                        ApplyControlTheme((System.Windows.Forms.Label)obj, theme);
                        break;
                    case "System.Windows.Forms.LinkLabel":
                        ApplyControlTheme((System.Windows.Forms.LinkLabel)obj, theme);
                        break;
                    case "System.Windows.Forms.Button":
                        ApplyControlTheme((System.Windows.Forms.Button)obj, theme);
                        break;
                    case "System.Windows.Forms.CheckBox":
                        ApplyControlTheme((System.Windows.Forms.CheckBox)obj, theme);
                        break;
                    case "System.Windows.Forms.TreeView":
                        ApplyControlTheme((System.Windows.Forms.TreeView)obj, theme);
                        break;
                }
            }
        }
    }

}
