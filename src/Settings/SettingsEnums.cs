namespace InstallDesigner.Settings
{
    /// <summary>
    /// Possible categories.
    /// </summary>
    public enum SettingsCategory
    {
        /// <summary>
        /// An empty value.
        /// </summary>
        Blank,
        /// <summary>
        /// General settings.
        /// </summary>
        General,
        /// <summary>
        /// NSIS settings.
        /// </summary>
        TextEditorNsis,
        /// <summary>
        /// InnoSetup settings.
        /// </summary>
        TextEditorInnoSetup,
        /// <summary>
        /// About.
        /// </summary>
        About,
    }

    /// <summary>
    /// All of the settings file paths.
    /// </summary>
    public enum SettingsPath
    {
        /// <summary>
        /// Numbering starts at 1, so a default SettingsPath of zero matches no named file kind.
        /// </summary>
        General = 1,
        Nsis,
        InnoSetup,
    }

    /// <summary>
    /// Settings of General Category.
    /// </summary>
    public enum SettingsValues
    {
        /// <summary>
        /// Numbering starts at 1, so zero is never a named setting.
        /// </summary>
        GridSize = 1,
        FillEvents,
        ShowTipOfTheDay,
        CheckForNewVersion,
        ShowGrid,
        CompilerPath,
        SnapToGrid,
        AllowMultiOpen,
        ControlsGlobalVars,
    }

    /// <summary>
    /// Each member names one colour slot of a theme for forms, trees, tooltips and menus.
    /// </summary>
    public enum ThemeColor
    {
        /// <summary>
        /// FormBack is zero, so a default ThemeColor is FormBack rather than an unset value.
        /// </summary>
        FormBack,
        FormText,
        TreeBack,
        TreeRootText,
        TreeItemsText,
        TreeHighlight,
        TooltipBack,
        TooltipText,
        MenuHover
    }
}
