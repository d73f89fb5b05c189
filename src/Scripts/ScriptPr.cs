namespace InstallDesigner.Scripts
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using InstallDesigner.Common;
    using InstallDesigner.Controls;

    /// <summary>
    /// A base class for all ScriptPr classes. Provides the PlatformAsString, InnoString and
    /// NsisString helpers.
    /// </summary>
    [Serializable]
    public class ScriptPr
    {
        /// <summary>
        /// Name of the Property.
        /// </summary>
        public string Name;

        /// <summary>
        /// Contents of the Property.
        /// </summary>
        public object Value;

        /// <summary>
        /// Returns String containing Platform's (DesignerPlatform) string representation.
        /// </summary>
        /// <param name="designerPlatform">Platform to describe.</param>
        /// <returns>String containing the platform's name.</returns>
        public static string PlatformAsString(DesignerPlatform designerPlatform)
        {
            // Any value other than Nsis, including values added to DesignerPlatform later, is
            // reported as Inno Setup.
            if (designerPlatform == DesignerPlatform.Nsis)
                return "NSIS";
            else
                return "Inno Setup";
        }

        /// <summary>
        /// The text as it stands inside an Inno Setup (Pascal) literal: each single quote doubled.
        /// </summary>
        public static string InnoString(string text)
        {
            return text.Replace("'", "''");
        }

        /// <summary>
        /// The text as it stands inside an NSIS double-quoted string: each double quote as $\".
        /// </summary>
        public static string NsisString(string text)
        {
            return text.Replace("\"", "$\\\"");
        }
    }

    /// <summary>
    /// Defines Font object's Property.
    /// </summary>
    [Serializable]
    public class FontPr : ScriptPr, IScriptInno, IScriptNsis
    {
        /// <summary>
        /// Initializes a new instance of the FontPr class.
        /// </summary>
        public FontPr()
        {
            // Name identifies which control property this object carries; it must match the
            // property it was read from.
            Name = "Font";
        }

        /// <summary>
        /// Returns NSIS definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptNsis.Definition(object data)
        {
            // Value must hold a Font; null or another type makes this cast throw.
            Font contentFont = (Font)Value;
            string style = string.Empty;
            // Flags are appended with a leading space each, so they follow the weight argument
            // directly, e.g. " /ITALIC /UNDERLINE".
            if (contentFont.Italic)
                style += " /ITALIC";
            if (contentFont.Underline)
                style += " /UNDERLINE";
            if (contentFont.Strikeout)
                style += " /STRIKE";

            // Bold maps to weight 700 and regular to 400; a bold 9pt Tahoma gives CreateFont $var
            // "Tahoma" "9" "700" with no flags. Size uses the current culture, so a fractional
            // size may print with a comma.
            return string.Format("CreateFont {0} \"{1}\" \"{2}\" \"{3}\" {4}",
                VarName, contentFont.Name, contentFont.Size.ToString(), contentFont.Bold ? "700" : "400", style);
        }

        /// <summary>
        /// Must be set before either Definition is called, otherwise the output names an empty
        /// variable.
        /// </summary>
        public string VarName;

        /// <summary>
        /// Returns Inno definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptInno.Definition(object data)
        {
            Font contentFont = (Font)Value;

            // Every flag is written with a leading ", " so the list can be built without tracking
            // whether it is first.
            string style = "[";
            if (contentFont.Bold)
                style += ", fsBold";
            if (contentFont.Italic)
                style += ", fsItalic";
            if (contentFont.Underline)
                style += ", fsUnderline";
            if (contentFont.Strikeout)
                style += ", fsStrikeOut";
            style += "]";
            // Removes the separator before the first flag, e.g. "[, fsBold, fsItalic]" becomes
            // "[fsBold, fsItalic]"; with no flags the result is "[]".
            style = style.Replace("[, ", "[");

            // Size is truncated to an integer, so 8.25 becomes 8; the font name is quoted with
            // single quotes and is not escaped.
            return string.Format("{0} := TFont.Create;\n\t{0}.Name := '{1}';\n\t{0}.Size := {2};\n\t{0}.Style := {3};"
                , VarName, contentFont.Name, (int)contentFont.Size, style);
        }
    }

    /// <summary>
    /// Defines Text object's Property.
    /// </summary>
    [Serializable]
    public class TextPr : ScriptPr, IScriptInno, IScriptNsis
    {
        /// <summary>
        /// Initializes a new instance of the TextPr class.
        /// </summary>
        public TextPr()
        {
            Name = "Text";
        }

        /// <summary>
        /// Returns NSIS definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptNsis.Definition(object data)
        {
            // Returned unchanged; the NSIS caller is expected to place the text itself, unlike the
            // Inno form which builds a whole statement.
            return Value.ToString();
        }

        /// <summary>
        /// Returns Inno definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptInno.Definition(object data)
        {
            // data is the control's variable name; a single quote in the text is doubled, as the
            // Pascal literal takes it.
            return string.Format("\t{0}.Caption := '{1}';", data.ToString(), InnoString(Value.ToString()));
        }
    }

    /// <summary>
    /// Defines Title object's Property.
    /// </summary>
    [Serializable]
    public class TitlePr : ScriptPr, IScriptInno, IScriptNsis
    {
        /// <summary>
        /// Initializes a new instance of the TitlePr class.
        /// </summary>
        public TitlePr()
        {
            Name = "Title";
        }

        /// <summary>
        /// Returns NSIS definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptNsis.Definition(object data)
        {
            // Both platforms return the bare title text for the caller to embed.
            return Value.ToString();
        }

        /// <summary>
        /// Returns Inno definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptInno.Definition(object data)
        {
            return Value.ToString();
        }
    }

    /// <summary>
    /// Defines Subtitle object's Property.
    /// </summary>
    [Serializable]
    public class SubtitlePr : ScriptPr, IScriptInno, IScriptNsis
    {
        /// <summary>
        /// Initializes a new instance of the SubtitlePr class.
        /// </summary>
        public SubtitlePr()
        {
            Name = "Subtitle";
        }

        /// <summary>
        /// Returns NSIS definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptNsis.Definition(object data)
        {
            // Both platforms return the bare subtitle text for the caller to embed.
            return Value.ToString();
        }

        /// <summary>
        /// Returns Inno definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptInno.Definition(object data)
        {
            return Value.ToString();
        }
    }
    
    /// <summary>
    /// Defines Coordinates object's Property.
    /// </summary>
    [Serializable]
    public class CoordinatesPr : ScriptPr, IScriptNsis
    {
        /// <summary>
        /// Initializes a new instance of the CoordinatesPr class.
        /// </summary>
        public CoordinatesPr()
        {
            Name = "Coordinates";
        }

        /// <summary>
        /// Returns NSIS definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptNsis.Definition(object data)
        {
            // Produces no script line; the NSIS output for position comes from elsewhere.
            return string.Empty;
        }
    }

    /// <summary>
    /// Defines ShowType object's Property.
    /// </summary>
    [Serializable]
    public class ShowTypePr : ScriptPr, IScriptInno
    {
        /// <summary>
        /// Initializes a new instance of the ShowTypePr class.
        /// </summary>
        public ShowTypePr()
        {
            Name = "ShowType";
        }

        /// <summary>
        /// Returns Inno definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptInno.Definition(object data)
        {
            // Produces no script line for Inno.
            return string.Empty;
        }
    }

    /// <summary>
    /// Defines StartPage object's Property.
    /// </summary>
    [Serializable]
    public class StartPagePr : ScriptPr, IScriptInno
    {
        /// <summary>
        /// Initializes a new instance of the StartPagePr class.
        /// </summary>
        public StartPagePr()
        {
            Name = "StartPage";
        }

        /// <summary>
        /// Returns Inno definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptInno.Definition(object data)
        {
            // Produces no script line for Inno.
            return string.Empty;
        }
    }

    /// <summary>
    /// Defines SetupType object's Property.
    /// </summary>
    [Serializable]
    public class SetupTypePr : ScriptPr, IScriptNsis
    {
        /// <summary>
        /// Initializes a new instance of the SetupTypePr class.
        /// </summary>
        public SetupTypePr()
        {
            Name = "SetupType";
        }

        /// <summary>
        /// Returns NSIS definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptNsis.Definition(object data)
        {
            // Produces no script line for NSIS.
            return string.Empty;
        }
    }
    
    /// <summary>
    /// Defines BackColor object's Property.
    /// </summary>
    [Serializable]
    public class BackColorPr : ScriptPr, IScriptInno, IScriptNsis
    {
        /// <summary>
        /// Initializes a new instance of the BackColorPr class.
        /// </summary>
        public BackColorPr()
        {
            Name = "BackColor";
        }

        /// <summary>
        /// Returns NSIS definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptNsis.Definition(object data)
        {
            // A null colour means the property was not set, so nothing is written.
            if (Value != null)
            {
                // ColorsHelper formats the colour in the NSIS convention; only the bare value is
                // returned for the caller to place.
                string contentBackColor = ColorsHelper.ColorToHex((Color)Value, DesignerPlatform.Nsis);
                return contentBackColor;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns Inno definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptInno.Definition(object data)
        {
            if (Value == null)
                return string.Empty;
            // The same colour is formatted in the Inno Setup convention, so the two platforms get
            // different literals for the same value.
            string contentBackColor = ColorsHelper.ColorToHex((Color)Value, DesignerPlatform.InnoSetup);
            return string.Format("\t{0}.Color := {1};", data.ToString(), contentBackColor);
        }
    }

    /// <summary>
    /// Defines ForeColor object's Property.
    /// </summary>
    [Serializable]
    public class ForeColorPr : ScriptPr, IScriptInno, IScriptNsis
    {
        /// <summary>
        /// Initializes a new instance of the ForeColorPr class.
        /// </summary>
        public ForeColorPr(string propertyName = "ForeColor")
        {
            // The name can be overridden so the same colour logic serves other colour properties,
            // but the Inno output always assigns Font.Color.
            Name = propertyName;
        }

        /// <summary>
        /// Returns NSIS definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptNsis.Definition(object data)
        {
            if (Value != null)
            {
                // Returns only the formatted colour value for the caller to embed.
                string contentForeColor = ColorsHelper.ColorToHex((Color)Value, DesignerPlatform.Nsis);
                return contentForeColor;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns Inno definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptInno.Definition(object data)
        {
            if (Value == null)
                return string.Empty;
            string contentForeColor = ColorsHelper.ColorToHex((Color)Value, DesignerPlatform.InnoSetup);
            // Writes the text colour through the Font object, e.g. label1.Font.Color := <hex>;.
            return string.Format("\t{0}.Font.Color := {1};", data.ToString(), contentForeColor);
        }
    }

    /// <summary>
    /// Defines Checked object's Property.
    /// </summary>
    [Serializable]
    public class CheckedrPr : ScriptPr, IScriptInno, IScriptNsis
    {
        /// <summary>
        /// Initializes a new instance of the CheckedrPr class.
        /// </summary>
        public CheckedrPr()
        {
            // The class name differs from the property name it carries; Name is what must match
            // the control property.
            Name = "Checked";
        }

        /// <summary>
        /// Returns NSIS definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptNsis.Definition(object data)
        {
            // The doubled braces print one literal brace, giving e.g. ${NSD_SetState} $hCtl
            // ${BST_CHECKED}. Value must be a bool; null throws.
            return string.Format("\t${{NSD_SetState}} {0} {1}", data.ToString(), (bool)Value ? "${BST_CHECKED}" : "${BST_UNCHECKED}");
        }

        /// <summary>
        /// Returns Inno definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptInno.Definition(object data)
        {
            // Writes Pascal booleans True/False; there is no null check, so Value must be set.
            return string.Format("\t{0}.Checked := {1};", data.ToString(), (bool)Value ? "True" : "False");
        }
    }
    
    /// <summary>
    /// Defines Items object's Property.
    /// </summary>
    [Serializable]
    public class ItemsPr : ScriptPr, IScriptInno, IScriptNsis
    {
        /// <summary>
        /// Initializes a new instance of the ItemsPr class.
        /// </summary>
        public ItemsPr()
        {
            // Carries the Script_-prefixed name, matching the property on the control rather than
            // the WinForms Items collection.
            Name = "Script_Items";
        }

        /// <summary>
        /// Returns NSIS definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptNsis.Definition(object data)
        {
            // Value is passed through as already-prepared text for both platforms; null throws
            // here.
            return Value.ToString();
        }

        /// <summary>
        /// Returns Inno definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptInno.Definition(object data)
        {
            return Value.ToString();
        }
    }

    /// <summary>
    /// Defines SelectedItem object's Property.
    /// </summary>
    [Serializable]
    public class SelectedItemPr : ScriptPr, IScriptNsis
    {
        /// <summary>
        /// Initializes a new instance of the SelectedItemPr class.
        /// </summary>
        public SelectedItemPr()
        {
            // Named after the Script_-prefixed control property.
            Name = "Script_SelectedItem";
        }

        /// <summary>
        /// Returns NSIS definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptNsis.Definition(object data)
        {
            return Value.ToString();
        }
    }

    /// <summary>
    /// Defines ItemIndex object's Property.
    /// </summary>
    [Serializable]
    public class ItemIndexPr : ScriptPr, IScriptInno
    {
        /// <summary>
        /// Initializes a new instance of the ItemIndexPr class.
        /// </summary>
        public ItemIndexPr()
        {
            Name = "ItemIndex";
        }

        /// <summary>
        /// Returns Inno definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptInno.Definition(object data)
        {
            // A missing index writes nothing, leaving the runtime default selection.
            if (Value == null)
                return string.Empty;
            // Value must be a boxed int; a boxed value of another numeric type fails this cast.
            return string.Format("\t{0}.ItemIndex := {1};", data.ToString(), (int)Value);
        }
    }

    /// <summary>
    /// Defines FileName object's Property.
    /// </summary>
    [Serializable]
    public class FileNamePr : ScriptPr, IScriptInno, IScriptNsis
    {
        public string VarName;
        /// <summary>
        /// Initializes a new instance of the FileNamePr class.
        /// </summary>
        public FileNamePr()
        {
            Name = "FileName";
        }

        /// <summary>
        /// Returns NSIS definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptNsis.Definition(object data)
        {
            // The file name is returned as is for the caller to embed.
            return Value.ToString();
        }

        /// <summary>
        /// Returns Inno definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptInno.Definition(object data)
        {
            return Value.ToString();
        }
    }

    /// <summary>
    /// Defines Stretched object's Property.
    /// </summary>
    [Serializable]
    public class StretchedPr : ScriptPr, IScriptInno, IScriptNsis
    {
        /// <summary>
        /// Initializes a new instance of the StretchedPr class.
        /// </summary>
        public StretchedPr()
        {
            Name = "Stretched";
        }

        /// <summary>
        /// Returns NSIS definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptNsis.Definition(object data)
        {
            // Returns True or False as text for NSIS; null throws.
            return Value.ToString();
        }

        /// <summary>
        /// Returns Inno definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptInno.Definition(object data)
        {
            // Unset stretch writes nothing.
            if (Value == null)
                return string.Empty;
            return string.Format("\t{0}.Stretch := {1};", data.ToString(), (bool)Value ? "True" : "False");
        }
    }

    /// <summary>
    /// Defines Position object's Property.
    /// </summary>
    [Serializable]
    public class PositionPr : ScriptPr, IScriptInno
    {
        /// <summary>
        /// Initializes a new instance of the PositionPr class.
        /// </summary>
        public PositionPr()
        {
            Name = "Position";
        }

        /// <summary>
        /// Returns Inno definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptInno.Definition(object data)
        {
            if (Value == null)
                return string.Empty;
            // Value must be a boxed int.
            return string.Format("\t{0}.Position := {1};", data.ToString(), (int)Value);
        }
    }

    /// <summary>
    /// Defines Minimum object's Property.
    /// </summary>
    [Serializable]
    public class MinPr : ScriptPr, IScriptInno, IScriptNsis
    {
        /// <summary>
        /// Initializes a new instance of the MinPr class.
        /// </summary>
        public MinPr()
        {
            Name = "Minimum";
        }

        /// <summary>
        /// Returns NSIS definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptNsis.Definition(object data)
        {
            // NSIS emits nothing for the minimum.
            return string.Empty;
        }

        /// <summary>
        /// Returns Inno definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptInno.Definition(object data)
        {
            if (Value == null)
                return string.Empty;
            // e.g. Value 0 gives "\tslider1.Min := 0;".
            return string.Format("\t{0}.Min := {1};", data.ToString(), (int)Value);
        }
    }

    /// <summary>
    /// Defines Maximum object's Property.
    /// </summary>
    [Serializable]
    public class MaxPr : ScriptPr, IScriptInno, IScriptNsis
    {
        /// <summary>
        /// Initializes a new instance of the MaxPr class.
        /// </summary>
        public MaxPr()
        {
            Name = "Maximum";
        }

        /// <summary>
        /// Returns NSIS definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptNsis.Definition(object data)
        {
            // NSIS emits nothing for the maximum.
            return string.Empty;
        }

        /// <summary>
        /// Returns Inno definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptInno.Definition(object data)
        {
            if (Value == null)
                return string.Empty;
            return string.Format("\t{0}.Max := {1};", data.ToString(), (int)Value);
        }
    }
    
    /// <summary>
    /// Defines ProgressBarState object's Property.
    /// </summary>
    [Serializable]
    public class ProgressBarStatePr : ScriptPr, IScriptInno
    {
        /// <summary>
        /// Initializes a new instance of the ProgressBarStatePr class.
        /// </summary>
        public ProgressBarStatePr()
        {
            Name = "ProgressBarState";
        }

        /// <summary>
        /// Returns Inno definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptInno.Definition(object data)
        {
            if (Value == null)
                return string.Empty;
            // The enum member's own name is written as the Pascal identifier, so the member names
            // must match what the Inno script expects.
            return string.Format("\t{0}.State := {1};", data.ToString(), ((ProgressBarState)Value).ToString());
        }
    }

    /// <summary>
    /// Defines ProgressBarStyle object's Property.
    /// </summary>
    [Serializable]
    public class ProgressBarStylePr : ScriptPr, IScriptInno
    {
        /// <summary>
        /// Initializes a new instance of the ProgressBarStylePr class.
        /// </summary>
        public ProgressBarStylePr()
        {
            Name = "ProgressBarStyle";
        }

        /// <summary>
        /// Returns Inno definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptInno.Definition(object data)
        {
            if (Value == null)
                return string.Empty;
            // As with the state, the enum member name is emitted verbatim.
            return string.Format("\t{0}.Style := {1};", data.ToString(), ((ProgressBarStyle)Value).ToString());
        }
    }
    
    /// <summary>
    /// Defines Multiline object's Property.
    /// </summary>
    [Serializable]
    public class MultilinePr : ScriptPr, IScriptInno, IScriptNsis
    {
        /// <summary>
        /// Initializes a new instance of the MultilinePr class.
        /// </summary>
        public MultilinePr()
        {
            Name = "Multiline";
        }

        /// <summary>
        /// Returns Inno definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptInno.Definition(object data)
        {
            if (Value == null)
                return string.Empty;
            // Inno Setup's edit has no multiline setting (Multiline is offered for NSIS only), so
            // no line is written, least of all ReadOnlyPr's.
            return string.Empty;
        }

        /// <summary>
        /// Returns NSIS definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptNsis.Definition(object data)
        {
            if (Value == null)
                return string.Empty;
            // Only a true value writes a line; false leaves the control as created.
            if ((bool)Value)
            {
                // Sends the style constant as a message with zero parameters on the control handle
                // held in data.
                return string.Format("\tSendMessage {0} ${{ES_MULTILINE}} 0 0", data.ToString());
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// Defines ReadOnly object's Property.
    /// </summary>
    [Serializable]
    public class ReadOnlyPr : ScriptPr, IScriptInno, IScriptNsis
    {
        /// <summary>
        /// Initializes a new instance of the ReadOnlyPr class.
        /// </summary>
        public ReadOnlyPr()
        {
            Name = "ReadOnly";
        }

        /// <summary>
        /// Returns Inno definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptInno.Definition(object data)
        {
            if (Value == null)
                return string.Empty;
            return string.Format("\t{0}.ReadOnly := {1};", data.ToString(), (bool)Value ? "True" : "False");
        }

        /// <summary>
        /// Returns NSIS definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptNsis.Definition(object data)
        {
            if (Value == null)
                return string.Empty;
            // The macro takes 1 or 0, so the bool is mapped to digits here.
            return string.Format("\t${{NSD_Edit_SetReadOnly}} {0} {1}", data.ToString(), (bool)Value ? "1" : "0");
        }
    }
    
    /// <summary>
    /// Defines RTFText object's Property.
    /// </summary>
    [Serializable]
    public class RTFTextPr : ScriptPr, IScriptInno, IScriptNsis
    {
        /// <summary>
        /// Initializes a new instance of the RTFTextPr class.
        /// </summary>
        public RTFTextPr()
        {
            Name = "RTFText";
        }

        /// <summary>
        /// Returns Inno definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptInno.Definition(object data)
        {
            if (Value == null)
                return string.Empty;
            // The RTF is placed inside single quotes, with each quote in the markup doubled.
            return string.Format("\t{0}.RTFText := '{1}';", data.ToString(), InnoString(Value.ToString()));            
        }

        /// <summary>
        /// Returns NSIS definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptNsis.Definition(object data)
        {
            if (Value == null)
                return string.Empty;
            // The markup is placed in double quotes without escaping; embedded double quotes end
            // the NSIS string early.
            return string.Format("\t${{NSD_SetText}} {0} \"{1}\"", data.ToString(), Value.ToString());
        }
    }

    /// <summary>
    /// Defines AutoSize object's Property.
    /// </summary>
    [Serializable]
    public class AutoSizePr : ScriptPr, IScriptInno
    {
        /// <summary>
        /// Initializes a new instance of the AutoSizePr class.
        /// </summary>
        public AutoSizePr()
        {
            Name = "AutoSize";
        }

        /// <summary>
        /// Returns Inno definition of the object's instance.
        /// </summary>
        /// <param name="data">The data filled in by the CodeGenerationData class.</param>
        /// <returns>String containing definition of the object's instance.</returns>
        string IScriptInno.Definition(object data)
        {
            if (Value == null)
                return string.Empty;
            // Inno only; unset means no line is written.
            return string.Format("\t{0}.AutoSize := {1};", data.ToString(), (bool)Value ? "True" : "False");
        }
    }
}
