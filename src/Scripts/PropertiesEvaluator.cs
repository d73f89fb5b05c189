/*
 * Decides which properties of a designer control are shown, and with what script-side values, for
 * the NSIS or Inno Setup target. The constructor fills a table that maps each control's full type
 * name to its ScriptPr list. It also fills per-platform lists of entries to hide for some types.
 * FilterObjectProperties and SetObjectPropertyValue both read the control's live values through
 * GetObjectScriptValues and drop hidden entries through ClearRareProperties. They then strip from
 * a DynamicTypeDescriptor every property that has no matching ScriptPr, or whose ScriptPr lacks
 * the platform's interface. ScriptPr instances are registered once and their Value is overwritten
 * on each evaluation, so the values describe the most recently evaluated control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using InstallDesigner.Controls;

namespace InstallDesigner.Scripts
    {
    /// <summary>
    /// Build one instance and reuse it: the constructor registers every control type, and calling
    /// any Init_ method again on the same instance throws because its key already exists.
    /// </summary>
    public class PropertiesEvaluator
        {
        /// <summary>
        /// Maps Type.ToString() (the namespace-qualified name) of a control to the ScriptPr entries
        /// it exposes. Lookups use the exact runtime type, so a subclass of a registered control
        /// finds no entry and gets no script properties.
        /// </summary>
        private Dictionary<string, List<ScriptPr>> _ControlsProperties;
        /// <summary>
        /// Per-type entries to hide when targeting NSIS; ClearRareProperties compares only their
        /// Name, so these are separate instances that never carry values.
        /// </summary>
        private Dictionary<string, List<ScriptPr>> _IgnoredPropsNsis;
        /// <summary>
        /// Per-type entries to hide when targeting Inno Setup, matched by Name only, like the NSIS
        /// list.
        /// </summary>
        private Dictionary<string, List<ScriptPr>> _IgnoredPropsInnoSetup;

        /// <summary>
        /// These twelve instances are shared by every list built through AddCommonProperties. For
        /// example, the Enabled entry in the button list and in the label list is one object, and
        /// its Value is whatever the last evaluated control reported.
        /// </summary>
        ScriptPr[] CommonProperties = new ScriptPr[] { new EnabledPr(), new VisiblePr(), new TabIndexPr(), new LocationPr(),
            new SizePr(), new OnClickEv(),new OnChangeEv(), new StylePr(),new ExStylePr(),new AnchorsPr(), new OnClickBodyEv(),
            new OnChangeBodyEv()};
        /// <summary>
        /// Dictionary.Add rejects repeated keys, so each Init_ method must run exactly once per
        /// instance and must use a type key no other Init_ method uses.
        /// </summary>
        public PropertiesEvaluator()
            {
            _ControlsProperties = new Dictionary<string, List<ScriptPr>>();
            _IgnoredPropsNsis = new Dictionary<string, List<ScriptPr>>();
            _IgnoredPropsInnoSetup = new Dictionary<string, List<ScriptPr>>();
            Init_Button();
            Init_Form();
            Init_CheckBox();
            Init_ComboBox();
            Init_DatePicker();
            Init_GroupBox();
            Init_Label();
            Init_Link();
            Init_ListBox();
            Init_Panel();
            Init_PictureBox();
            Init_ProgressBar();
            Init_RadioButton();
            Init_RichTextBox();
            Init_TextBox();
            Init_TreeView();
            Init_TrackBar();
            }

        /// <summary>
        /// Returns the result of the descriptor's FromComponent for selectedObject after removing
        /// every property that has no script entry, fails the text filter, or is not supported on
        /// designerPlatform.
        /// </summary>
        public object FilterObjectProperties(Control selectedObject, string filterText, DesignerPlatform designerPlatform)
            {

            DynamicTypeDescriptor dt = new DynamicTypeDescriptor(selectedObject.GetType());
            if (dt != null)
                {

                // Loads the control's current values into the registered ScriptPr entries; an
                // unregistered type yields an empty list, so every descriptor property is removed
                // below.
                List<ScriptPr> objectScriptProps = GetObjectScriptValues(selectedObject, designerPlatform);


                if (objectScriptProps != null)
                    {
                    // Works on a copy, so hiding entries never shrinks the registered list.
                    List<ScriptPr> props = ClearRareProperties(objectScriptProps, selectedObject.GetType(), designerPlatform);

                    // A native property is kept only if it passes three tests in turn: it has a
                    // ScriptPr with the same name, it matches the filter, and its ScriptPr
                    // supports the platform.
                    foreach (string strProperty in dt.OriginalProperties.Keys)
                        {
                        ScriptPr scriptProp = props.Find(x => x.Name == strProperty);
                        if (scriptProp == null)
                            {
                            dt.RemoveProperty(strProperty);

                            }
                        else
                            {
                            if (!String.IsNullOrEmpty(filterText))
                                {
                                // The searchable text defaults to the value's ToString. The first
                                // entry with this name is the same one Find returned as
                                // scriptProp.
                                Type type = props.Where(x => x.Name == strProperty).FirstOrDefault()?.Value?.GetType();
                                string txtValue = props.Where(x => x.Name == strProperty).FirstOrDefault()?.Value?.ToString();
                                if (type?.Name == "String[]")
                                    {
                                    string[] array = (string[])props.Where(x => x.Name == strProperty).FirstOrDefault()?.Value;
                                    // For example, Items holding "Yes" and "No" is searched as
                                    // "Yes, No".
                                    txtValue = String.Join(", ", array);
                                    }

                                if (type?.Name == "ScriptData")
                                    {
                                    // Script bodies are searched trimmed; a null ScriptData or
                                    // Script leaves txtValue null, so the property is removed
                                    // unless its name matches.
                                    txtValue = (props.Where(x => x.Name == strProperty).FirstOrDefault()?.Value as Common.ScriptData)?.Script?.Trim();
                                    }

                                // The name is tested first, with a case-insensitive substring
                                // match. With filter "col", BackColor stays whatever its value is.
                                // Text with value "Next" is removed, as is any property whose
                                // value text is empty and whose name does not match.
                                if (strProperty.IndexOf(filterText, StringComparison.CurrentCultureIgnoreCase) < 0)
                                    {

                                    if (!string.IsNullOrEmpty(txtValue))
                                        {
                                        if (txtValue.IndexOf(filterText, StringComparison.CurrentCultureIgnoreCase) < 0)
                                            {
                                            dt.RemoveProperty(strProperty);
                                            }
                                        }
                                    else
                                        {
                                        dt.RemoveProperty(strProperty);
                                        }
                                    }
                                }

                            // For a platform other than Nsis or InnoSetup neither case runs and
                            // the property stays; continue advances the outer foreach to the next
                            // property name.
                            switch (designerPlatform)
                                {
                                case DesignerPlatform.Nsis:
                                    // GetInterfaces also lists interfaces implemented by base
                                    // classes, so a ScriptPr that inherits IScriptNsis counts as
                                    // supported.
                                    if (scriptProp.GetType().GetInterfaces().Contains(typeof(IScriptNsis)))
                                        continue;
                                    else
                                        dt.RemoveProperty(strProperty);

                                    break;
                                case DesignerPlatform.InnoSetup:
                                    if (scriptProp.GetType().GetInterfaces().Contains(typeof(IScriptInno)))
                                        continue;
                                    else
                                        dt.RemoveProperty(strProperty);

                                    break;
                                }
                            }
                        }

                    // FromComponent is applied only after all removals, so the caller gets the
                    // pruned view rather than the raw control.
                    return dt.FromComponent(selectedObject);
                    }
                }

            return selectedObject;
            }

        /// <summary>
        /// Returns a new list holding objectScriptPropsOrig minus the entries named in the
        /// platform's ignore list for type. For example, a ScriptLabel on InnoSetup loses its
        /// BackColorPr entry, while on Nsis the list comes back unchanged because no Nsis ignore
        /// entry exists for ScriptLabel.
        /// </summary>
        private List<ScriptPr> ClearRareProperties(List<ScriptPr> objectScriptPropsOrig, Type type, DesignerPlatform designerPlatform)
            {
            List<ScriptPr> objectScriptProps = new List<ScriptPr>();
            foreach (ScriptPr prop in objectScriptPropsOrig)
                {
                objectScriptProps.Add(prop);
                }

            List<ScriptPr> ignoreList = null;
            switch (designerPlatform)
                {
                case DesignerPlatform.Nsis:
                    // TryGetValue leaves ignoreList null when the type has no entry, which skips
                    // removal; any other platform value also leaves it null.
                    _IgnoredPropsNsis.TryGetValue(type.ToString(), out ignoreList);
                    break;
                case DesignerPlatform.InnoSetup:
                    _IgnoredPropsInnoSetup.TryGetValue(type.ToString(), out ignoreList);
                    break;
                }

            if (ignoreList != null)
                {
                foreach (ScriptPr prop in ignoreList)
                    {
                    // Matching is by Name alone, because the ignore lists hold separate instances,
                    // and only the first entry with that name is removed.
                    ScriptPr foundProperty = objectScriptProps.Find(x => x.Name == prop.Name);
                    if (foundProperty != null)
                        {
                        objectScriptProps.Remove(foundProperty);
                        }
                    }
                }

            return objectScriptProps;
            }

        /// <summary>
        /// Appends the shared CommonProperties objects and then a new Script_NamePr built from
        /// typeNsis and typeInno, so each control's name entry is its own object while the twelve
        /// common ones are shared.
        /// </summary>
        private void AddCommonProperties(List<ScriptPr> list, string typeNsis, string typeInno)
            {
            foreach (ScriptPr item in CommonProperties)
                {
                list.Add(item);
                }
            Script_NamePr pr = new Script_NamePr(typeNsis, typeInno);
            list.Add(pr);
            }

        /// <summary>
        /// Returns one entry per public property of the control that has a registered ScriptPr, in
        /// reflection order. The result is never null and is empty for unregistered types. Values
        /// are copied only into entries that implement the platform's interface; the other entries
        /// are still returned and keep any value from an earlier call.
        /// </summary>
        public List<ScriptPr> GetObjectScriptValues(Object selectedObject, DesignerPlatform designerPlatform)
            {
            List<ScriptPr> objectScriptProps = new List<ScriptPr>();
            List<ScriptPr> scriptProperties;
            if (_ControlsProperties.TryGetValue(selectedObject.GetType().ToString(), out scriptProperties))
                {
                PropertyInfo[] props = selectedObject.GetType().GetProperties();
                foreach (PropertyInfo prop in props)
                    {
                    // A base class's property that the control hides with its own is left out.
                    if (props.Any(other => other.Name == prop.Name && other.DeclaringType.IsSubclassOf(prop.DeclaringType)))
                        continue;
                    // Find stops at the first entry with this name, so when two registered entries
                    // share a Name, the earlier one (from AddCommonProperties) is always the one
                    // used.
                    ScriptPr foundProperty = scriptProperties.Find(x => x.Name == prop.Name);
                    if (foundProperty != null)
                        {
                        switch (designerPlatform)
                            {
                            case DesignerPlatform.Nsis:
                                if (foundProperty.GetType().GetInterfaces().Contains(typeof(IScriptNsis)))
                                    {
                                    // The value goes into the registered instance itself, so it
                                    // stays readable through _ControlsProperties until the next
                                    // evaluation overwrites it.
                                    foundProperty.Value = prop.GetValue(selectedObject, null);
                                    }
                                break;
                            case DesignerPlatform.InnoSetup:
                                if (foundProperty.GetType().GetInterfaces().Contains(typeof(IScriptInno)))
                                    {
                                    foundProperty.Value = prop.GetValue(selectedObject, null);
                                    }
                                break;
                            }
                        // The entry is added even when the platform check failed; both callers
                        // later remove such properties from the descriptor by the same interface
                        // test.
                        objectScriptProps.Add(foundProperty);
                        }

                    }

                }
            return objectScriptProps;
            }

        /// <summary>
        /// Prunes the descriptor exactly as FilterObjectProperties does, but with no text filter,
        /// and assigns propertyValue to the entry named propertyName or "Script_" + propertyName.
        /// Only ScriptPr.Value is assigned; no setter on selectedObject is called here, and the
        /// next GetObjectScriptValues call overwrites platform-matching entries from the control
        /// again.
        /// </summary>
        public Object SetObjectPropertyValue(Object selectedObject, DesignerPlatform designerPlatform, string propertyName, object propertyValue)
            {
            DynamicTypeDescriptor dt = new DynamicTypeDescriptor(selectedObject.GetType());
            if (dt != null)
                {

                // Values are refreshed before the assignment below, so for this call the assigned
                // value replaces the one just read from the control.
                List<ScriptPr> objectScriptProps = GetObjectScriptValues(selectedObject, designerPlatform);


                if (objectScriptProps != null)
                    {
                    List<ScriptPr> props = ClearRareProperties(objectScriptProps, selectedObject.GetType(), designerPlatform);

                    foreach (string strProperty in dt.OriginalProperties.Keys)
                        {
                        ScriptPr scriptProp = props.Find(x => x.Name == strProperty);
                        if (scriptProp == null)
                            {
                            dt.RemoveProperty(strProperty);

                            }
                        else
                            {

                            // A null or empty propertyName assigns nothing, and the call only
                            // prunes.
                            if (!string.IsNullOrEmpty(propertyName))
                                {
                                var v = props.Where(x => x.Name == strProperty).FirstOrDefault();
                                // For example, propertyName "Name" matches a descriptor property
                                // whose entry is called "Name" or "Script_Name"; if both exist on
                                // one control, both receive the value.
                                if (v?.Name == propertyName || v?.Name == "Script_" + propertyName)
                                    {
                                    v.Value = propertyValue;
                                    props.Where(x => x.Name == strProperty).FirstOrDefault().Value = propertyValue;
                                    }
                                }

                            // This is the same platform pruning as in FilterObjectProperties;
                            // entries without the platform interface are removed even if they were
                            // just assigned.
                            switch (designerPlatform)
                                {
                                case DesignerPlatform.Nsis:
                                    if (scriptProp.GetType().GetInterfaces().Contains(typeof(IScriptNsis)))
                                        continue;
                                    else
                                        dt.RemoveProperty(strProperty);

                                    break;
                                case DesignerPlatform.InnoSetup:
                                    if (scriptProp.GetType().GetInterfaces().Contains(typeof(IScriptInno)))
                                        continue;
                                    else
                                        dt.RemoveProperty(strProperty);

                                    break;
                                }
                            }
                        }

                    return dt.FromComponent(selectedObject);
                    }
                }

            return selectedObject;
            }

        /// <summary>
        /// The button gets the common set plus font and caption text. This Init_ method is public,
        /// but a second call on the same instance throws on the duplicate key.
        /// </summary>
        public void Init_Button()
            {
            List<ScriptPr> properties = new List<ScriptPr>();
            AddCommonProperties(properties, "Button", "TNewButton");
            properties.Add(new FontPr());
            properties.Add(new TextPr());
            _ControlsProperties.Add(typeof(ScriptButton).ToString(), properties);
            }

        /// <summary>
        /// The page itself is keyed as ControlContainer. It skips AddCommonProperties, so it has no
        /// Location, Size, Enabled or other shared entries, and its own event entries are fresh
        /// instances.
        /// </summary>
        public void Init_Form()
            {
            List<ScriptPr> properties = new List<ScriptPr>();
            Script_NamePr namePr = new Script_NamePr("nsDialogs", "TWizardPage");
            properties.Add(namePr);
            properties.Add(new FontPr());
            properties.Add(new TitlePr());
            properties.Add(new BackColorPr());
            properties.Add(new ForeColorPr("ForeColor"));
            properties.Add(new SubtitlePr());
            properties.Add(new CoordinatesPr());
            properties.Add(new GiRedrawPr());
            properties.Add(new NoEventHandlersPr());
            properties.Add(new ShowTypePr());
            properties.Add(new StartPagePr());
            properties.Add(new SetupTypePr());
            properties.Add(new OnClickEv());
            properties.Add(new OnClickBodyEv());
            properties.Add(new OnChangeEv());
            properties.Add(new OnChangeBodyEv());
            properties.Add(new OnBackEv());
            properties.Add(new OnBackBodyEv());
            properties.Add(new StylePr());
            properties.Add(new ExStylePr());
            // OnBackButtonClickEv and OnBackButtonClickBodyEv are reused with different string
            // arguments for the back, next and skip-page handlers. The NSIS ignore list below is
            // built with the same arguments so that the names line up.
            properties.Add(new OnBackButtonClickEv("OnBackButtonClick"));
            properties.Add(new OnCancelButtonClickEv());
            properties.Add(new OnBackButtonClickEv("OnNextButtonClick"));
            properties.Add(new OnBackButtonClickEv("OnShouldSkipPage"));
            properties.Add(new OnBackButtonClickBodyEv("OnBackButtonClick"));
            properties.Add(new OnCancelButtonClickBodyEv());
            properties.Add(new OnBackButtonClickBodyEv("OnNextButtonClick"));
            properties.Add(new OnBackButtonClickBodyEv("OnShouldSkipPage"));

            // Inno Setup hides the page's click handlers and colors, while NSIS hides the
            // wizard-button and skip-page handlers listed next.
            _IgnoredPropsInnoSetup.Add(typeof(ControlContainer).ToString(), new List<ScriptPr>() { new OnClickEv(), new OnClickBodyEv(), new BackColorPr(), new ForeColorPr("ForeColor") });
            _IgnoredPropsNsis.Add(typeof(ControlContainer).ToString(), new List<ScriptPr>() {
                new OnBackButtonClickEv("OnBackButtonClick"),
                new OnCancelButtonClickEv(),
                new OnBackButtonClickEv("OnNextButtonClick"),
                new OnBackButtonClickEv("OnShouldSkipPage"),
                new OnBackButtonClickBodyEv("OnBackButtonClick"),
                new OnCancelButtonClickBodyEv(),
                new OnBackButtonClickBodyEv("OnNextButtonClick"),
                new OnBackButtonClickBodyEv("OnShouldSkipPage")});

            _ControlsProperties.Add(typeof(ControlContainer).ToString(), properties);
            }

        /// <summary>
        /// The tree view exposes only the common set and its name entry.
        /// </summary>
        private void Init_TreeView()
            {
            List<ScriptPr> properties = new List<ScriptPr>();
            AddCommonProperties(properties, "TreeView", "TNewTreeView");

            _ControlsProperties.Add(typeof(ScriptTreeView).ToString(), properties);
            }

        private void Init_TextBox()
            {
            List<ScriptPr> properties = new List<ScriptPr>();
            // Both target type names are passed so that Script_NamePr can serve either platform.
            AddCommonProperties(properties, "Text", "TNewEdit");
            properties.Add(new ModePr());
            properties.Add(new TextPr());
            properties.Add(new BackColorPr());
            properties.Add(new ForeColorPr("ForeColor"));
            properties.Add(new MultilinePr());
            properties.Add(new ReadOnlyPr());
            properties.Add(new MaxLengthPr());
            // OnChangeEv and OnChangeBodyEv already come from the common set. Name lookups stop at
            // the first match, so these second entries take effect only if their Name differs from
            // the shared ones.
            properties.Add(new OnChangeEv());
            properties.Add(new OnChangeBodyEv());
            properties.Add(new OnKeyDownEv("Script_OnKeyDown"));
            properties.Add(new OnKeyDownBodyEv("Script_OnKeyDown"));
            properties.Add(new OnKeyPressEv());
            properties.Add(new OnKeyPressBodyEv());
            properties.Add(new OnKeyDownEv("Script_OnKeyUp"));
            properties.Add(new OnKeyDownBodyEv("Script_OnKeyUp"));

            // Inno Setup hides MultilinePr for text boxes; NSIS has no ignore list for them.
            _IgnoredPropsInnoSetup.Add(typeof(ScriptTextBox).ToString(), new List<ScriptPr>() { new MultilinePr() });
            _ControlsProperties.Add(typeof(ScriptTextBox).ToString(), properties);
            }

        /// <summary>
        /// The rich text box adds RTF text and a read-only flag and has no ignore list on either
        /// platform.
        /// </summary>
        private void Init_RichTextBox()
            {
            List<ScriptPr> properties = new List<ScriptPr>();
            AddCommonProperties(properties, "RichEdit", "TRichEditViewer");
            properties.Add(new RTFTextPr());
            properties.Add(new ReadOnlyPr());

            _ControlsProperties.Add(typeof(ScriptRichTextBox).ToString(), properties);
            }

        private void Init_RadioButton()
            {
            List<ScriptPr> properties = new List<ScriptPr>();
            AddCommonProperties(properties, "RadioButton", "TNewRadioButton");
            properties.Add(new FontPr());
            properties.Add(new TextPr());
            properties.Add(new BackColorPr());
            properties.Add(new ForeColorPr("ForeColor"));
            properties.Add(new CheckedrPr());
            properties.Add(new OnDblClickEv());
            properties.Add(new OnDblClickBodyEv());
            // Inno Setup hides the background color for radio buttons; the label, link and check
            // box follow the same pattern.
            _IgnoredPropsInnoSetup.Add(typeof(ScriptRadioButton).ToString(), new List<ScriptPr>() { new BackColorPr() });
            _ControlsProperties.Add(typeof(ScriptRadioButton).ToString(), properties);
            }

        private void Init_ProgressBar()
            {
            List<ScriptPr> properties = new List<ScriptPr>();
            AddCommonProperties(properties, "ProgressBar", "TNewProgressBar");
            properties.Add(new MinPr());
            properties.Add(new MaxPr());
            properties.Add(new PositionPr());
            properties.Add(new ProgressBarStatePr());
            properties.Add(new ProgressBarStylePr());

            // Inno Setup hides the click handler and its body that the common set supplies to
            // progress bars.
            _IgnoredPropsInnoSetup.Add(typeof(ScriptProgressBar).ToString(), new List<ScriptPr>() { new OnClickEv(), new OnClickBodyEv() });
            _ControlsProperties.Add(typeof(ScriptProgressBar).ToString(), properties);
            }

        private void Init_PictureBox()
            {
            List<ScriptPr> properties = new List<ScriptPr>();
            // The picture box adds a file name and a stretch flag to the common set.
            AddCommonProperties(properties, "Bitmap", "TBitmapImage");
            properties.Add(new FileNamePr());
            properties.Add(new StretchedPr());

            _ControlsProperties.Add(typeof(ScriptPictureBox).ToString(), properties);
            }
        private void Init_Panel()
            {
            List<ScriptPr> properties = new List<ScriptPr>();
            // Panels show text, double-click handlers and both colors on either platform, since no
            // ignore list is registered for them.
            AddCommonProperties(properties, "Panel", "TPanel");
            properties.Add(new TextPr());
            properties.Add(new OnDblClickEv());
            properties.Add(new OnDblClickBodyEv());
            properties.Add(new BackColorPr());
            properties.Add(new ForeColorPr("ForeColor"));

            _ControlsProperties.Add(typeof(ScriptPanel).ToString(), properties);
            }
        private void Init_ListBox()
            {
            List<ScriptPr> properties = new List<ScriptPr>();
            AddCommonProperties(properties, "ListBox", "TNewListBox");
            properties.Add(new FontPr());
            properties.Add(new BackColorPr());
            properties.Add(new ForeColorPr("ForeColor"));
            // Items, SelectedItem and ItemIndex are listed separately; nothing here keeps them
            // consistent with one another.
            properties.Add(new ItemsPr());
            properties.Add(new SelectedItemPr());
            properties.Add(new ItemIndexPr());
            properties.Add(new OnDblClickEv());
            properties.Add(new OnDblClickBodyEv());
            // OnChangeEv and OnChangeBodyEv repeat common entries again, so the shared instances
            // found first are the ones evaluated.
            properties.Add(new OnChangeEv());
            properties.Add(new OnKeyDownEv("Script_OnKeyDown"));
            properties.Add(new OnKeyPressEv());
            properties.Add(new OnKeyDownEv("Script_OnKeyUp"));
            properties.Add(new OnChangeBodyEv());
            properties.Add(new OnKeyDownBodyEv("Script_OnKeyDown"));
            properties.Add(new OnKeyPressBodyEv());
            properties.Add(new OnKeyDownBodyEv("Script_OnKeyUp"));
            _ControlsProperties.Add(typeof(ScriptListBox).ToString(), properties);
            }
        private void Init_Label()
            {
            List<ScriptPr> properties = new List<ScriptPr>();
            // The label adds font, caption text and both colors.
            AddCommonProperties(properties, "Label", "TLabel");
            properties.Add(new FontPr());
            properties.Add(new TextPr());
            properties.Add(new BackColorPr());
            properties.Add(new ForeColorPr("ForeColor"));

            _IgnoredPropsInnoSetup.Add(typeof(ScriptLabel).ToString(), new List<ScriptPr>() { new BackColorPr() });
            _ControlsProperties.Add(typeof(ScriptLabel).ToString(), properties);
            }
        private void Init_Link()
            {
            List<ScriptPr> properties = new List<ScriptPr>();
            AddCommonProperties(properties, "Link", "TLinkLabel");
            properties.Add(new FontPr());
            properties.Add(new TextPr());
            properties.Add(new BackColorPr());
            // The link passes "LinkColor" to ForeColorPr where other controls pass "ForeColor";
            // the Inno Setup ignore list targets only BackColorPr.
            properties.Add(new ForeColorPr("LinkColor"));

            _IgnoredPropsInnoSetup.Add(typeof(ScriptLink).ToString(), new List<ScriptPr>() { new BackColorPr() });
            _ControlsProperties.Add(typeof(ScriptLink).ToString(), properties);
            }
        private void Init_GroupBox()
            {
            List<ScriptPr> properties = new List<ScriptPr>();
            // The group box adds font and caption text and has no ignore list.
            AddCommonProperties(properties, "GroupBox", "TNewGroupBox");
            properties.Add(new FontPr());
            properties.Add(new TextPr());

            _ControlsProperties.Add(typeof(ScriptGroupBox).ToString(), properties);
            }
        private void Init_ComboBox()
            {
            List<ScriptPr> properties = new List<ScriptPr>();
            AddCommonProperties(properties, "ComboBox", "TNewComboBox");
            properties.Add(new FontPr());
            properties.Add(new ItemsPr());
            properties.Add(new BackColorPr());
            properties.Add(new ForeColorPr("ForeColor"));
            properties.Add(new SelectedItemPr());
            properties.Add(new ItemIndexPr());
            properties.Add(new ModePr());
            properties.Add(new OnDblClickEv());
            properties.Add(new OnChangeEv());
            properties.Add(new OnKeyDownEv("Script_OnKeyDown"));
            properties.Add(new OnKeyPressEv());
            properties.Add(new OnKeyDownEv("Script_OnKeyUp"));
            properties.Add(new OnDblClickBodyEv());
            properties.Add(new OnChangeBodyEv());
            properties.Add(new OnKeyDownBodyEv("Script_OnKeyDown"));
            properties.Add(new OnKeyPressBodyEv());
            properties.Add(new OnKeyDownBodyEv("Script_OnKeyUp"));
            // The combo box reverses the usual pattern: its colors are hidden for NSIS rather than
            // for Inno Setup.
            _IgnoredPropsNsis.Add(typeof(ScriptComboBox).ToString(), new List<ScriptPr>() { new BackColorPr(), new ForeColorPr("ForeColor") });
            _ControlsProperties.Add(typeof(ScriptComboBox).ToString(), properties);
            }
        private void Init_CheckBox()
            {
            List<ScriptPr> properties = new List<ScriptPr>();
            AddCommonProperties(properties, "CheckBox", "TNewCheckBox");
            properties.Add(new FontPr());
            properties.Add(new TextPr());
            properties.Add(new BackColorPr());
            properties.Add(new ForeColorPr("ForeColor"));
            // The check box shares CheckedrPr with the radio button, but registers no double-click
            // handlers.
            properties.Add(new CheckedrPr());

            _IgnoredPropsInnoSetup.Add(typeof(ScriptCheckBox).ToString(), new List<ScriptPr>() { new BackColorPr() });
            _ControlsProperties.Add(typeof(ScriptCheckBox).ToString(), properties);
            }
        private void Init_TrackBar()
            {
            List<ScriptPr> properties = new List<ScriptPr>();
            // The same string is passed as both the NSIS and the Inno Setup type name; DatePicker
            // does the same.
            AddCommonProperties(properties, "TrackBar", "TrackBar");
            properties.Add(new MinPr());
            properties.Add(new MaxPr());
            properties.Add(new ValuePr());
            // TickFreqPr and OrientationPr are registered only for the track bar.
            properties.Add(new TickFreqPr());
            properties.Add(new OrientationPr());

            _ControlsProperties.Add(typeof(ScriptTrackBar).ToString(), properties);
            }
        private void Init_DatePicker()
            {
            List<ScriptPr> properties = new List<ScriptPr>();
            // The date picker adds only ValuePr to the common set and has no ignore list.
            AddCommonProperties(properties, "DatePicker", "DatePicker");
            properties.Add(new ValuePr());

            _ControlsProperties.Add(typeof(ScriptDatePicker).ToString(), properties);
            }
        }
    }
