/*
 * Defines the designer-side model of an installer dialog: a WinForms Form whose extra properties
 * hold the values that describe the dialog in an NSIS script. The standard ComponentModel
 * attributes sort these properties into the "General", "Events", "Events (Advanced)" and "Expert"
 * categories of a property grid and set their display names and help text. Each event comes as a
 * pair: a declaration string converted by OnClickConverter and a ScriptData body edited through
 * ScriptEditor. Enum settings go through ScriptEnumConverter, and Style and ExStyle use
 * GridCheckBoxListEditor. The class itself only stores these values; the constructor seeds the
 * names and captions, and GetScriptName and ToString read them back.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace InstallDesigner.Controls
{
    /// <summary>
    /// form control with properties according to NSIS Scripting language
    /// </summary>
    public class ScriptForm : Form, IScriptName
    {
        /// <summary>
        /// Public field that starts as null and is neither assigned nor invoked anywhere in this
        /// class, so any code that reads it must allow for it being unset.
        /// </summary>
        public OnSetKey OnSetKey = null;

        /// <summary>
        /// name of the component
        /// </summary>
        [Browsable(true), Category("General"), Description("Name of the control (used e.g. for naming Events and Variables."), DisplayName("Name")]
        public string Script_Name { get; set; }        
         
        /// <summary>
        /// OnClick declaration line
        /// </summary>
        [Browsable(true), Category("Events"), Description("Event that occurs when the control is clicked by the mouse."), DisplayName("OnClick")]        
        [TypeConverter(typeof(OnClickConverter))]
        public string Script_OnClick { get; set; }

        /// <summary>
        /// OnClick body
        /// </summary>
        [Browsable(true), Category("Events (Advanced)"), Description("The Body of the OnClick event declared above."), DisplayName("OnClickBody")]
        [Editor(typeof(Common.ScriptEditor), typeof(System.Drawing.Design.UITypeEditor))]        
        public Common.ScriptData Script_OnClickBody { get; set; }

        /// <summary>
        /// OnBackButtonClick declaration line
        /// </summary>
        [Browsable(true), Category("Events"), Description("Event that occurs when the Back button is clicked."), DisplayName("OnBackButtonClick")]        
        [TypeConverter(typeof(OnClickConverter))]
        public string OnBackButtonClick { get; set; }

        /// <summary>
        /// OnBackButtonClick body
        /// </summary>
        [Browsable(true), Category("Events (Advanced)"), Description("The Body of the OnBackButtonClick event declared above."), DisplayName("OnBackButtonClickBody")]
        [Editor(typeof(Common.ScriptEditor), typeof(System.Drawing.Design.UITypeEditor))]        
        public Common.ScriptData OnBackButtonClickBody { get; set; }

        /// <summary>
        /// OnCancelButtonClick declaration line
        /// </summary>
        [Browsable(true), Category("Events"), Description("Event that occurs when the Cancel button is clicked."), DisplayName("OnCancelButtonClick")]        
        [TypeConverter(typeof(OnClickConverter))]
        public string OnCancelButtonClick { get; set; }

        /// <summary>
        /// OnCancelButtonClick body
        /// </summary>
        [Browsable(true), Category("Events (Advanced)"), Description("The Body of the OnCancelButtonClick event declared above."), DisplayName("OnCancelButtonClickBody")]
        [Editor(typeof(Common.ScriptEditor), typeof(System.Drawing.Design.UITypeEditor))]        
        public Common.ScriptData OnCancelButtonClickBody { get; set; }

        /// <summary>
        /// OnNextButtonClick declaration line
        /// </summary>
        [Browsable(true), Category("Events"), Description("Event that occurs when the Next button is clicked."), DisplayName("OnNextButtonClick")]        
        [TypeConverter(typeof(OnClickConverter))]
        public string OnNextButtonClick { get; set; }

        /// <summary>
        /// OnNextButtonClick body
        /// </summary>
        [Browsable(true), Category("Events (Advanced)"), Description("The Body of the OnNextButtonClick event declared above."), DisplayName("OnNextButtonClickBody")]
        [Editor(typeof(Common.ScriptEditor), typeof(System.Drawing.Design.UITypeEditor))]        
        public Common.ScriptData OnNextButtonClickBody { get; set; }

        /// <summary>
        /// OnShouldSkipPage declaration line
        /// </summary>
        [Browsable(true), Category("Events"), Description("Event that occurs before the Page is shown."), DisplayName("OnShouldSkipPage")]        
        [TypeConverter(typeof(OnClickConverter))]
        public string OnShouldSkipPage { get; set; }

        /// <summary>
        /// OnShouldSkipPage body
        /// </summary>
        [Browsable(true), Category("Events (Advanced)"), Description("The Body of the OnShouldSkipPage event declared above."), DisplayName("OnShouldSkipPageBody")]
        [Editor(typeof(Common.ScriptEditor), typeof(System.Drawing.Design.UITypeEditor))]        
        public Common.ScriptData OnShouldSkipPageBody { get; set; }

        /// <summary>
        /// OnChange declaration line
        /// </summary>
        [Browsable(true), Category("Events"), Description("Event (notification) that occurs when the control is changed. The control's HWND will be waiting on its stack."), DisplayName("OnChange")]
        [TypeConverter(typeof(OnClickConverter))]
        public string Script_OnChange { get; set; }

        /// <summary>
        /// OnChange body
        /// </summary>
        [Browsable(true), Category("Events (Advanced)"), Description("The Body of the OnChange event declared above."), DisplayName("OnChangeBody")]
        [Editor(typeof(Common.ScriptEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Common.ScriptData Script_OnChangeBody { get; set; }

        /// <summary>
        /// OnBack declaration line
        /// </summary>
        [Browsable(true), Category("Events"), Description("Event (callback) for the Back button. Called when the user clicks the back button."), DisplayName("OnBack")]
        [TypeConverter(typeof(OnClickConverter))]
        public string OnBack { get; set; }

        /// <summary>
        /// OnBack body
        /// </summary>
        [Browsable(true), Category("Events (Advanced)"), Description("The Body of the OnBack event declared above."), DisplayName("OnBackBody")]   
        [Editor(typeof(Common.ScriptEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Common.ScriptData OnBackBody { get; set; }

        /// <summary>
        /// coordinates modifier
        /// </summary>
        [Browsable(true), Category("General"), Description("How the control's properties Size and Location are rendered in NSIS script."), DisplayName("Coordinates")]
        [TypeConverter(typeof(ScriptEnumConverter))]        
        public CoordinateSystem Coordinates { get; set; }

        /// <summary>
        /// form's caption
        /// </summary>
        [Browsable(true), Category("General"), Description("Caption of the dialog."), DisplayName("Caption")]        
        public string Title { get; set; }

        /// <summary>
        /// form's description (only with Title)
        /// </summary>
        [Browsable(true), Category("General"), Description("Description of the dialog."), DisplayName("Description")]                
        public string Subtitle { get; set; }

        /// <summary>
        /// how is the form shown in the script
        /// </summary>
        [Browsable(true), Category("General"), Description("How the dialog is displayed (Form is shown modal, Page adds new page into Setup Wizard)."), DisplayName("Show Type")]
        [TypeConverter(typeof(ScriptEnumConverter))]
        public ShowType ShowType { get; set; }
        
        /// <summary>
        /// start page after which the new page is created
        /// </summary>
        [Browsable(true), Category("General"), Description("Select page after which the newly created page is displayed."), DisplayName("Start Page")]
        [TypeConverter(typeof(ScriptEnumConverter))]        
        public StartPage StartPage { get; set; }

        /// <summary>
        /// where to show the Dialog
        /// </summary>
        [Browsable(true), Category("General"), Description("When the dialog is displayed (during installation or uninstallation)."), DisplayName("Setup Type")]
        [TypeConverter(typeof(ScriptEnumConverter))]        
        public SetupType SetupType { get; set; }                      

        /// <summary>
        /// property Style in NSIS enumeration format
        /// </summary>
        [Browsable(true), Category("General"), Description("Control's style."), DisplayName("Style")]
        [Editor(typeof(GridCheckBoxListEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public GridCheckBoxList Style { get; set; }
        
        /// <summary>
        /// property ExStyle in NSIS enumeration format
        /// </summary>
        [Browsable(true), Category("General"), Description("Control's Ex Style."), DisplayName("ExStyle")]        
        [Editor(typeof(GridCheckBoxListEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public GridCheckBoxList ExStyle { get; set; }


        /// <summary>
        /// flag to declare Empty Event handlers
        /// </summary>
        [Browsable(true), Category("Expert"), Description("When set the Events Handlers will NOT be generated into the script.\nThis may cause compilation error(s) if you do not have them defined correctly in some other place!"), DisplayName("No Events Handlers")]                        
        public bool Script_NoEventHandlers { get; set; }

        /// <summary>
        /// flag to declare Graphical Installer redraws
        /// </summary>
        [Browsable(true), Category("Expert"), Description("When set the controls will be updated to work in the Graphical Installer page.\nThis may cause compilation error(s) if you do not have defined correct includes!"), DisplayName("Graphical Installer Redraws")]                        
        public bool Script_GiRedraw { get; set; }              

        /// <summary>
        /// constructor - initialize new instance
        /// </summary>
        /// <param name="name">name of the form</param>
        public ScriptForm(string name) : base()
        {
            // Script_Name is an auto-property separate from Control.Name, and GetScriptName
            // returns it. Both start with the same value here, but a later edit to one in the
            // property grid does not change the other.
            Script_Name = name;
            // Control.Name is the value ToString prints, so after construction the list text and
            // the script name only match while nobody renames either one.
            this.Name = name;
            // Text is the window caption that Form inherits. It is a separate value from Title,
            // which the grid shows under the display name "Caption", so the two can differ after
            // editing.
            this.Text = name;
                        
            // Title gets a placeholder value so that ToString and the grid show text for a new
            // dialog. The other string properties stay null, enum properties take their zero
            // value, and both Expert flags stay false.
            Title = "Title";
            // Subtitle also gets a placeholder. Per its own summary it is only meaningful together
            // with Title, so clearing Title leaves this text without its pairing.
            Subtitle = "Subtitle";                                
        }

        #region Data Getters

        /// <summary>
        /// simple - get the name the component should have in the properties window
        /// </summary>
        public string GetScriptName()
        {
            // Satisfies IScriptName by returning the script-facing name rather than Control.Name.
            // The result is null if the form was constructed with a null name and never renamed.
            return Script_Name;
        }
                        
        #endregion

        #region Overrides
        /// <summary>
        /// Supplies the text shown wherever the form is listed as an object, for example in a combo
        /// box or list that displays items through ToString.
        /// </summary>
        public override string ToString()
        {
            // For a form built with name "Page1" and left unedited, this yields: Page1 : Form
            // ("Title/Subtitle"). String.Format renders a null Title or Subtitle as an empty
            // string, so a cleared Title gives: Page1 : Form ("/Subtitle").
            return String.Format("{0} : Form (\"{1}/{2}\")", Name, Title, Subtitle);
        }
        #endregion
    }
}
