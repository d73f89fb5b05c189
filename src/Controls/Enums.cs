/*
 * Enumerations for designer control properties, most with a Description attribute giving the text
 * to display or emit. It also holds the key kinds, a naming interface and the OnSetKey delegate.
 */
using System.ComponentModel;

namespace InstallDesigner.Controls
{
    /// <summary>
    /// The names and descriptions match the wp-prefixed wizard page identifiers used by Inno Setup.
    /// </summary>
    public enum StartPage
    {
        [Description("wpWelcome")]
        wpWelcome,
        [Description("wpLicense")]
        wpLicense,
        [Description("wpPassword")]
        wpPassword,
        [Description("wpInfoBefore")]
        wpInfoBefore,
        [Description("wpUserInfo")]
        wpUserInfo,
        [Description("wpSelectDir")]
        wpSelectDir,
        [Description("wpSelectComponents")]
        wpSelectComponents,
        [Description("wpSelectProgramGroup")]
        wpSelectProgramGroup,
        [Description("wpSelectTasks")]
        wpSelectTasks,
        [Description("wpReady")]
        wpReady,
        [Description("wpPreparing")]
        wpPreparing,
        [Description("wpInstalling")]
        wpInstalling,
        [Description("wpInfoAfter")]
        wpInfoAfter,
        [Description("wpFinished")]
        wpFinished,
    }

    public enum SetupType
    {
        [Description("Install")]
        Install,
        [Description("Uninstall")]
        Uninstall,
    }

    public enum ShowType
    {
        [Description("Page")]
        Page,
    }

    /// <summary>
    /// DialogUnits is the only member whose Description ("Dialog Units") differs from its name.
    /// </summary>
    public enum CoordinateSystem
    {
        [Description("Default")]
        Default,
        [Description("Pixels")]
        Pixels,
        [Description("Dialog Units")]
        DialogUnits,
        [Description("Percentage")]
        Percentage,
    }

    public enum TextBoxMode
    {
        [Description("Text")]
        Text,
        [Description("Password")]
        Password,
        [Description("Number")]
        Number,
    }

    public enum ComboBoxMode
    {
        [Description("Combo")]
        Combo,
        [Description("DropDown")]
        DropDown,
    }

    public enum TrackBarOrientation
    {
        [Description("Horizontal")]
        Horizontal,
        [Description("Vertical")]
        Vertical,
    }

    /// <summary>
    /// The npbst and npbs names match Inno Setup's progress bar style and state identifiers.
    /// </summary>
    public enum ProgressBarStyle
    {
        [Description("npbstNormal")]
        npbstNormal,
        [Description("npbstMarquee")]
        npbstMarquee,
    }

    public enum ProgressBarState
    {
        [Description("npbsNormal")]
        npbsNormal,
        [Description("npbsError")]
        npbsError,
        [Description("npbsPaused")]
        npbsPaused,
    }

    /// <summary>
    /// Unlike the enums above, these members carry no Description attribute.
    /// </summary>
    public enum KeyEvent
    {
        Left,
        Right,
        Up,
        Down,
        F1,
    }

    /// <summary>
    /// Implementers expose a single method that returns a string name.
    /// </summary>
    public interface IScriptName
    {
        string GetScriptName();
    }

    public delegate void OnSetKey(SetKeyEventArgs e);
}
