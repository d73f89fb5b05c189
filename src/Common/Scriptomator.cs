/*
 * Turns the scripting properties of one installer page and its controls into the text of a page
 * script for NSIS or Inno Setup. A caller passes the page's property list to SetForm and each
 * control's list to AddControl, then calls Compile, and then reads Script. Compile rebuilds the
 * line list _script with the header, then the compiler for the chosen platform. Both compilers
 * share helpers that find a property by exact type or by name and ask it for its platform
 * definition. The font and picture passes store variable names in FontPr and FileNamePr, and the
 * control passes read those names later, so the order of calls inside each compiler matters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using InstallDesigner.Controls;
using InstallDesigner.Scripts;
using InstallDesigner.Settings;

namespace InstallDesigner.Common
{
	/// <summary>
	/// Unit for generating script from Page and Control Attributes
	/// </summary>
	internal class Scriptomator
	{
		/// <summary>
		/// Decides which branch Compile takes and which Definition interface GetDef and
		/// CreateSimplePropWithParam call. It is set once, in the constructor.
		/// </summary>
		private DesignerPlatform _designerPlatform;

		/// <summary>
		/// Output lines, replaced by a new list on each Compile. One entry may contain \n, which
		/// ReturnScript expands, so one entry can become several text lines.
		/// </summary>
		private List<string> _script;
		/// <summary>
		/// The page's own properties, set by SetForm. The code reads the Value of the page's
		/// StartPagePr (Inno Setup) and CoordinatesPr (NSIS controls) directly, so those entries
		/// must be present.
		/// </summary>
		private List<ScriptPr> _formScriptPrs;
		/// <summary>
		/// Per-control property lists with keys 0, 1, 2… in the order AddControl received them.
		/// SetForm creates this dictionary empty.
		/// </summary>
		private Dictionary<int, List<ScriptPr>> _controlsScriptsPrs; 

		/// <summary>
		/// Written at the top of every script. For Inno Setup each ';' is replaced by '//', which
		/// turns the lines into Pascal comments.
		/// </summary>
		public static string[] ScriptHeader =
		{
			";--------------------------------------------",
			"; Script generated with Install Designer"   ,
			"; Copyright (c) 2019 - 2023 Example Software Ltd." ,
			"; http://www.designer-tool.example"       ,
			";--------------------------------------------\n"
		};

		/// <summary>
		/// Event names tried for the page and for every control. A handler function is written for
		/// each name whose property gives a non-empty definition, in the order of this array.
		/// </summary>
		private string[] _InnoSetupEventNames = { "OnBackButtonClick",
                                                  "OnCancelButtonClick",
                                                  "OnNextButtonClick",
                                                  "OnShouldSkipPage",
                                                  "Script_OnClick",
                                                  "OnDblClick",
                                                  "Script_OnKeyDown",
                                                  "Script_OnKeyUp",
                                                  "Script_OnKeyPress"
                                                };
		
		/// <summary>
		/// The NSIS counterpart. Here the property's Value, not its definition, supplies the
		/// function name.
		/// </summary>
		private string[] _NsisEventNames = { "Script_OnClick",
											 "OnBack",
											 "Script_OnChange"
										   };

		/// <summary>
		/// Set by Compile to the statement that registers the page: a call such as
		/// Welcome_Create(); for Inno Setup, or a Page custom or UninstPage custom line for NSIS.
		/// </summary>
		public string PageCreator;

		#region Constructor and Script getter

		public Scriptomator(DesignerPlatform designerPlatform)
		{
			_designerPlatform = designerPlatform;
		}

		/// <summary>
		/// Return Script (_script) in string, indentation is removed and line breaks are reformatted according to Environment.NewLine
		/// </summary>
		public string Script
		{
			get
			{
				// Compile must run first, because _script is null until then.
				return ReturnScript();
			}
		}
		#endregion

		#region Compiler and _Script definition

		/// <summary>
		/// Method for compiling the Script
		/// </summary>
		public void Compile(string trialMessage, bool fromSave)
		{
			// A fresh list makes Compile repeatable, so lines from an earlier call never mix into
			// the new output.
			_script = new List<string>(); // Clear old script data
			
			// Add Header
			foreach (string item in ScriptHeader)
			{
				// Only the two known platforms get a header. Any other platform value leaves
				// _script empty, and no compiler runs.
				if (_designerPlatform == DesignerPlatform.Nsis)
				{
					_script.Add(item);
				}
				if (_designerPlatform == DesignerPlatform.InnoSetup)
				{
					_script.Add(item.Replace(";", "//"));
				}
			}

			// Add a trial message
			if (_designerPlatform == DesignerPlatform.Nsis)
			{
				if (!string.IsNullOrEmpty(trialMessage))
				{
					// The trial message becomes one comment line placed right after the header and
					// before any generated section.
					_script.Add(string.Format("; {0}", trialMessage));
				}

				CompileNsis(fromSave);
			}

			if (_designerPlatform == DesignerPlatform.InnoSetup)
			{
				if (!string.IsNullOrEmpty(trialMessage))
				{
					_script.Add(string.Format("// {0}", trialMessage));
				}
				CompileInnoSetup(fromSave);
			}
		}

		/// <summary>
		/// Generating Script which will be returned on Script Editor on Form
		/// </summary>
		/// <returns>String with Script from List indentation reformatted.</returns>
		private string ReturnScript()
		{
			// Builds the text by concatenation. Each entry has its embedded \n turned into
			// Environment.NewLine and each tab turned into four spaces, then one newline is
			// appended. For example, the entry "[Code]\n" becomes [Code] followed by an empty
			// line.
			string text = string.Empty;

			// Indent
			foreach (string scriptLine in _script)
			{
				string tempLine = scriptLine; 
				tempLine = tempLine.Replace("\n", Environment.NewLine);
				text += tempLine.Replace("\t", "    ") + Environment.NewLine;
			}

			return text;
		}

		#endregion

		/// <summary>
		/// Compile the script for InnoSetup.
		/// </summary>
		/// <param name="fromSave">If the code is generated for a save script.</param>
		private void CompileInnoSetup(bool fromSave)
		{
			// Section with pictures for TNewBitmapImage controls.
			List<string> file_pictures = new List<string>();
			// Picture files are collected first so that the [Files] section, which comes before
			// [Code], can list each one with dontcopy. The page function later unpacks them with
			// ExtractTemporaryFile.
			foreach (var cc in _controlsScriptsPrs.Keys)
			{
				FileNamePr cc_file = GetScriptPr<FileNamePr>(_controlsScriptsPrs[cc]);
				if (cc_file != null && cc_file.Value != null)
				{
					file_pictures.Add(cc_file.Value.ToString());
				}
			}

			if (file_pictures.Count > 0)
			{
				_script.Add("// Section with pictures for Bitmap controls");
				_script.Add("[Files]");
				foreach (var fp in file_pictures)
				{
					_script.Add(string.Format("Source: \"{0}\"; Flags: dontcopy", fp));
				}
				_script.Add(" ");
			}

			// Always generate Pascal Script for InnoSetup
			_script.Add("[Code]\n");

			// Get Controls Names and Page Name
			GetDef(_formScriptPrs, "Script_Name");
			// The page variable name is the raw Value of the page's Script_Name property. It is
			// empty if the page has no such property.
			string FormName = GetControlName(_formScriptPrs);
			
			// Controls to Global Vars 
			bool controlsGlobalVars = SettingsManager.Instance.LoadBool(SettingsPath.InnoSetup, SettingsValues.ControlsGlobalVars);

			// Add Variables (Global variables)
			if (controlsGlobalVars)
			{
				_script.Add("// Controls are generated as Global Variables in [Code] section. You can change that in Settings (F11).");
				_script.Add("var");
				// varCount marks the line after 'var'. The font, picture and control passes each
				// add exactly one header comment line, so a growth of 3 or less means no variable
				// was declared.
				int varCount = _script.Count;
				CreateInnoSetupFonts(FormName);
				CreateInnoSetupPictures(FormName);

				_script.Add("\t// Controls");
				foreach (var tt in _controlsScriptsPrs.Keys)
				{
					var controlType = GetControlTypeName(_controlsScriptsPrs[tt]);
					// A TNewEdit in Password mode is declared as TPasswordEdit. The same swap is
					// made for local declarations and in CreateInnoSetupControl, and all three
					// must agree so that the declared type matches the created one.
					if (controlType == "TNewEdit")
					{
						ModePr mode = GetScriptPr<ModePr>(_controlsScriptsPrs[tt]);
						if (mode != null && mode.Value != null)
						{
							TextBoxMode modeValue = (TextBoxMode)mode.Value;
							if (modeValue == TextBoxMode.Password)
							{
								controlType = "TPasswordEdit";
							}
						}
					}
					
					_script.Add(string.Format("	{0}: {1};", GetControlName(_controlsScriptsPrs[tt]), controlType));
				}
				// Example: with no controls, the three header comments are the only lines after
				// var, so the difference is 3 and Dummy is added to keep the var block from being
				// empty.
				if (_script.Count - varCount <= 3)
				{
					_script.Add("\tDummy: Integer; // This is temp variable if Page is empty");
				}
			}

			// Event Handler functions
			bool noEventHandlers = false;
			// A true NoEventHandlersPr on the page suppresses the handler functions of the page
			// and of every control at once. The page still assigns handler names below, so those
			// functions must be defined elsewhere.
			NoEventHandlersPr noEventHandlersPr = GetScriptPr<NoEventHandlersPr>(_formScriptPrs);
			if (noEventHandlersPr != null && noEventHandlersPr.Value != null)
			{
				noEventHandlers = (bool)noEventHandlersPr.Value;
			}

			if (!noEventHandlers)
			{
				_script.Add("\n// Event handlers "); 
				// Handlers are written before the page creator function because Pascal needs them
				// declared before the @ references to them inside it.
				CreateInnoSetupEventHandlers(_formScriptPrs, fromSave);
				foreach (var t in _controlsScriptsPrs.Keys)
				{
					CreateInnoSetupEventHandlers(_controlsScriptsPrs[t], fromSave);
				}
			}
			else
			{
				_script.Add("// Event handlers are not generated - do not forget to define them in your main script file!"); 
			}

			// Add Page creator Function and Variable
			_script.Add(string.Format("function {0}_Create: TWizardPage;", FormName));
			// Only the call text is stored here; the caller decides where to place it.
			PageCreator = string.Format("{0}_Create();", FormName);

			_script.Add("var");
			// The page is always a local variable of the creator function and is handed back as
			// Result.
			_script.Add(string.Format("	{0}: {1};", FormName, GetControlTypeName(_formScriptPrs)));

			// Fonts, Pictures & Controls - as Local Variables in function
			if (!controlsGlobalVars) 
			{
				// The same declarations as in the global branch, placed in the function's var
				// block. These calls also set the VarName values that CreateInnoSetupControl
				// reads.
				CreateInnoSetupFonts(FormName);
				CreateInnoSetupPictures(FormName);

				_script.Add("\n	// Controls");
				foreach (var t in _controlsScriptsPrs.Keys)
				{
					var controlType = GetControlTypeName(_controlsScriptsPrs[t]);
					if (controlType == "TNewEdit")
					{
						ModePr mode = GetScriptPr<ModePr>(_controlsScriptsPrs[t]);
						if (mode != null && mode.Value != null)
						{
							TextBoxMode modeValue = (TextBoxMode) mode.Value;
							if (modeValue == TextBoxMode.Password)
							{
								controlType = "TPasswordEdit";
							}
						}
					}

					_script.Add(string.Format("	{0}: {1};", GetControlName(_controlsScriptsPrs[t]), controlType));
				}
			}

			_script.Add("\nbegin");
			
			_script.Add("	// This is a page creator Function. You can use the Result of it to access the controls on this Page.");
			// The new page is placed after the page named by the enum value of StartPagePr. Title
			// and subtitle pass through InnoString before being put between single quotes.
			_script.Add(string.Format("	{0} := CreateCustomPage({1}, '{2}', '{3}');", FormName, ((StartPage)(GetScriptPr<StartPagePr>(_formScriptPrs).Value)).ToString(),
				ScriptPr.InnoString(GetDef(_formScriptPrs, "Title")), ScriptPr.InnoString(GetDef(_formScriptPrs, "Subtitle"))));
			
			// On any valid Events -> PageSetter
			OnBackButtonClickEv stbEv = GetScriptPrName<OnBackButtonClickEv>(_formScriptPrs, "OnBackButtonClick");
			if (stbEv != null && stbEv.Value != null)
			{
				_script.Add(string.Format("	{0}.OnBackButtonClick := @{1};", FormName, stbEv.Value.ToString()));
			}
			OnCancelButtonClickEv cbEv = GetScriptPr<OnCancelButtonClickEv>(_formScriptPrs);
			if (cbEv != null && cbEv.Value != null)
			{
				_script.Add(string.Format("	{0}.onCancelButtonClick := @{1};", FormName, cbEv.Value.ToString()));
			}
			OnBackButtonClickEv ncbEv = GetScriptPrName<OnBackButtonClickEv>(_formScriptPrs, "OnNextButtonClick");
			if (ncbEv != null && ncbEv.Value != null)
			{
				_script.Add(string.Format("	{0}.OnNextButtonClick := @{1};", FormName, ncbEv.Value.ToString()));
			}
			OnBackButtonClickEv osEv = GetScriptPrName<OnBackButtonClickEv>(_formScriptPrs, "OnShouldSkipPage");
			if (osEv != null && osEv.Value != null)
			{
				_script.Add(string.Format("	{0}.OnShouldSkipPage := @{1};", FormName, osEv.Value.ToString()));
			}
			
			// Controls
			foreach (var t in _controlsScriptsPrs.Keys)
			{
				String CtrlName = GetControlName(_controlsScriptsPrs[t]);
				String CtrlType = GetControlTypeName(_controlsScriptsPrs[t]);

				_script.Add(string.Format("\n	{{ {0} ({1}) }}", CtrlName, CtrlType));

				CreateInnoSetupControl(_controlsScriptsPrs[t], CtrlName, CtrlType, FormName);
			}

			// Setting the Result
			_script.Add("\n	// Result is the newly created Page (TWizardPage).");
			// The caller gets the page through this Result, so the function's name in PageCreator
			// is how the rest of the script reaches it.
			_script.Add(string.Format("	Result := {0};", FormName));
			_script.Add("end;");
		}

		/// <summary>
		/// Create InnoSetup Event Handlers and the code inside them.
		/// </summary>
		/// <param name="scriptPrs">List of Scripting Properties (e.g. from Page, Control).</param>
		/// <param name="fromSave">If the code is generated for a save script.</param>
		private void CreateInnoSetupEventHandlers(List<ScriptPr> scriptPrs, bool fromSave)
		{
			// When a handler has no stored body, this setting chooses between a MsgBox line and a
			// comment stub.
			bool fillEvents = SettingsManager.Instance.LoadBool(SettingsPath.InnoSetup, SettingsValues.FillEvents);

			foreach (string eventName in _InnoSetupEventNames)
			{
				// GetDef returns the Inno Setup definition of the property with this name, which
				// is written as the handler's heading. It returns empty when the list has no such
				// property, and then the event is skipped.
				string isEvent = GetDef(scriptPrs, eventName);
				if (!string.IsNullOrEmpty(isEvent))
				{
					string evBody = GetInnoSetupEventBody(eventName, scriptPrs);
					string evVar = null;

					// A stored body that is itself a full var/begin/end block is split. Its
					// variables go into this handler's var section and only its statements go
					// between begin and end.
					ParseInnoSetupEventBody(ref evVar, ref evBody);

					_script.Add(isEvent);
					if (!string.IsNullOrEmpty(evVar))
					{
						// Function variables
						_script.Add("var");
						_script.Add(string.Format("{0}\n", "\t" + evVar));
					}
					_script.Add("begin");

					// A null body leads to the message or stub branch. This includes a block with
					// no lines between its begin and its last end.
					if (evBody != null) // Body for Event is found - code will be generated here
					{
						if (!fromSave)
						{
							// In a preview the body is wrapped in one Pascal comment. This line
							// opens it with (*, and on the closing line the (* is ignored inside
							// the comment while its *) ends it, so the whole body is inert.
							_script.Add("\t" + string.Format("(* !!! Body of {0} is commented out because the script is compiled from Install Designer. !!!\n", isEvent));
						}
						_script.Add(string.Format("{0}", "\t" + evBody));
						if (!fromSave)
						{
							_script.Add("\n\t(* !!! When the script is saved, these comments are automatically removed. !!! *)");
						}
					}
					else if (fillEvents)
					{
						_script.Add(string.Format("\tMsgBox('Event: {0}', mbInformation, MB_OK);", isEvent));
					}
					else
					{
						_script.Add("\t" + string.Format("(* The body of {0} goes here... *)", isEvent));
					}
					_script.Add("end;\n");
				}
			}
		}

        /// <summary>
        /// Remove the header of the event body and put it into a separate variable.
        /// </summary>
        /// <param name="evVar">A variable to store the header of the event body.</param>
        /// <param name="evBody">Event body to parse.</param>
        private void ParseInnoSetupEventBody(ref string evVar, ref string evBody)
        {
            // A null or empty body returns unchanged. So does any body that lacks one of the
            // substrings var, begin or end, and evVar then stays null.
            if (string.IsNullOrEmpty(evBody))
            {
                return;
            }

            if (evBody.Contains("var") && evBody.Contains("begin") && evBody.Contains("end"))
            {
                // The split drops empty lines and each kept line is trimmed, so the original
                // indentation is lost. Example: the lines var / i: Integer; / begin / i := 1; /
                // end; give evVar "i: Integer;" and evBody "i := 1;".
                var lines = evBody.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                // evBody is rebuilt from scratch. If no line falls between begin and the last end,
                // it stays null.
                evBody = null;

                int statusVar = -1;
                int statusBegin = -1;
                // The block's own end is its last line with "end", so a nested begin/end or a word
                // such as "Sender" stays a statement.
                int lastEnd = Array.FindLastIndex(lines, line => line.Contains("end"));

                for (int i = 0; i < lines.Length; i++)
                {
                    // Outside the block each line is classified by substring in this order: var,
                    // then begin, then the block's end. Lines between var and begin are collected
                    // as variables, and lines after begin until that end as statements. Marker
                    // lines themselves are dropped.
                    if (statusVar == -1 && statusBegin == -1 && lines[i].Contains("var"))
                    {
                        statusVar = i;
                    }
                    else if (statusBegin == -1 && lines[i].Contains("begin"))
                    {
                        statusBegin = i;
                        statusVar = -1;
                    }
                    else if (i == lastEnd)
                    {
                        statusBegin = -1;
                        statusVar = -1;
                    }
                    else
                    {
                        if (statusVar > -1 && statusBegin == -1)
                        {
                            evVar += lines[i].Trim() + Environment.NewLine;
                        }

                        if (statusBegin > -1)
                        {
                            evBody += lines[i].Trim() + Environment.NewLine;
                        }
                    }
                }

                if (evVar != null)
                {
                    // Removes the newline appended after the last collected line.
                    evVar = evVar.Substring(0, evVar.LastIndexOf(Environment.NewLine));
                }
                if (evBody != null)
                {
                    evBody = evBody.Substring(0, evBody.LastIndexOf(Environment.NewLine));
                }
            }
        }

        /// <summary>
        /// Get the body of an InnoSetup event handler function.
        /// </summary>
        /// <param name="eventName">Event to get the body for.</param>
        /// <param name="scriptPrs">List of Scripting Properties (e.g. from Page, Control).</param>
        private string GetInnoSetupEventBody(string eventName, List<ScriptPr> scriptPrs)
        {
            string evBody = null;

            // Each event maps to its stored body property. Events that share a property type, such
            // as the three wizard-button events or key down and up, are found by Name, which is
            // the event name plus Body. A missing property or script gives null through the ?.
            // chain.
            switch (eventName)
            {
                case "Script_OnClick":
                    OnClickBodyEv onClickBodyEv = GetScriptPr<OnClickBodyEv>(scriptPrs);
                    evBody = ((ScriptData)onClickBodyEv?.Value)?.Script?.Trim();
                    break;
                case "OnDblClick":
                    OnDblClickBodyEv onDblClickBodyEv = GetScriptPr<OnDblClickBodyEv>(scriptPrs);
                    evBody = ((ScriptData)onDblClickBodyEv?.Value)?.Script?.Trim();
                    break;
                case "OnNextButtonClick":
                case "OnBackButtonClick":
                case "OnShouldSkipPage":
                    OnBackButtonClickBodyEv onBackButtonClickBodyEv = GetScriptPrName<OnBackButtonClickBodyEv>(scriptPrs, eventName + "Body");
                    evBody = ((ScriptData)onBackButtonClickBodyEv?.Value)?.Script?.Trim();
                    break;
                case "OnCancelButtonClick":
                    OnCancelButtonClickBodyEv onCancelButtonClickBodyEv = GetScriptPr<OnCancelButtonClickBodyEv>(scriptPrs);
                    evBody = ((ScriptData)onCancelButtonClickBodyEv?.Value)?.Script?.Trim();
                    break;
                case "Script_OnKeyDown":
                case "Script_OnKeyUp":
                    OnKeyDownBodyEv onKeyDownBodyEv = GetScriptPrName<OnKeyDownBodyEv>(scriptPrs, eventName + "Body");
                    evBody = ((ScriptData)onKeyDownBodyEv?.Value)?.Script?.Trim();
                    break;
                case "Script_OnKeyPress":
                    OnKeyPressBodyEv onKeyPressBodyEv = GetScriptPr<OnKeyPressBodyEv>(scriptPrs);
                    if (onKeyPressBodyEv != null)
                    {
                        evBody = ((ScriptData)onKeyPressBodyEv.Value)?.Script?.Trim();
                    }
                    break;
            }

            // Null means no body was stored, and the caller then writes the message or the stub.
            return evBody?.Trim();
        }

		/// <summary>
		/// Generate the InnoSetup code for a specific control.
		/// </summary>
		/// <param name="controlProps">List of Scripting Properties (e.g. from Page, Control).</param>
		/// <param name="controlName">Name of the control.</param>
		/// <param name="controlType">Type of the control.</param>
		/// <param name="formName">Name of the form.</param>
		private void CreateInnoSetupControl(List<ScriptPr> controlProps, string controlName, string controlType, string formName)
		{
			FontPr font = GetScriptPr<FontPr>(controlProps);
			// A font variable name is set only when CreateInnoSetupFonts found a non-default font.
			// Its definition is written before the control is created so the TFont exists when it
			// is assigned below.
			if (font != null && !string.IsNullOrEmpty(font.VarName))
			{
				_script.Add("\t" + ((IScriptInno)font).Definition(null));
			}
            
			ModePr mode = GetScriptPr<ModePr>(controlProps);

			if (controlType == "TNewEdit")
			{
				if (mode != null && mode.Value != null)
				{
					TextBoxMode modeValue = (TextBoxMode)mode.Value;
					if (modeValue == TextBoxMode.Password)
					{
						controlType = "TPasswordEdit";
					}
				}
			}

			// Create takes the page as owner, and Parent is set to the page's Surface so the
			// control is shown on it.
			_script.Add(string.Format("	{0} := {1}.Create({2});", controlName, controlType, formName));
			_script.Add(string.Format("	{0}.Parent := {1}.Surface;", controlName, formName));
			
			// Create other Properties with attributes
			CreateSimplePropWithParam(controlProps, _designerPlatform, controlName, new List<Type>
			{
				typeof(EnabledPr),
				typeof(VisiblePr),
				typeof(LocationPr),
				typeof(SizePr),
				typeof(AnchorsPr),
				typeof(CheckedrPr),
				typeof(ForeColorPr),
				typeof(ItemIndexPr),
				typeof(BackColorPr),
				typeof(MinPr),
				typeof(MaxPr),
				typeof(PositionPr),
				typeof(ProgressBarStylePr),
				typeof(ProgressBarStatePr),
				typeof(RTFTextPr),
				typeof(StretchedPr),
				typeof(AutoSizePr),
			});

			// Text and Caption (Edits, Memo, etc..)
			TextPr text = GetScriptPr<TextPr>(controlProps);
			if (text != null && text.Value != null)
			{
				// Edits get a plain Text assignment, escaped by InnoString, and only when the text
				// is non-empty. Other controls use the TextPr definition as it stands, with the
				// control name as parameter.
				if (controlType == "TNewEdit" || controlType == "TPasswordEdit")
				{
					if (!string.IsNullOrEmpty(text.Value.ToString()))
					{
						_script.Add(string.Format("	{0}.Text := '{1}';", controlName, ScriptPr.InnoString(text.Value.ToString())));
					}
				}
				else
				{
					_script.Add(((IScriptInno)text).Definition(controlName));
				}
			}

			// Events (Common Properties with Event attribute)

			// On click
			OnClickEv onClick = GetScriptPr<OnClickEv>(controlProps);
			// Each handler is assigned with @ and its name, and it must match a function written
			// by CreateInnoSetupEventHandlers or defined elsewhere.
			if (onClick != null && onClick.Value != null)
			{
				_script.Add(string.Format("	{0}.OnClick := @{1};", controlName, onClick.Value.ToString()));
			}
			// On double click
			OnDblClickEv onDblClick = GetScriptPr<OnDblClickEv>(controlProps);
			if (onDblClick != null && onDblClick.Value != null)
			{
				_script.Add(string.Format("	{0}.OnDblClick := @{1};", controlName, onDblClick.Value.ToString()));
			}
			// On KeyDown
			OnKeyDownEv onKeyDown = GetScriptPrName<OnKeyDownEv>(controlProps, "Script_OnKeyDown");
			if (onKeyDown != null && onKeyDown.Value != null)
			{
				_script.Add(string.Format("	{0}.OnKeyDown := @{1};", controlName, onKeyDown.Value.ToString()));
			}
			// On KeyPress
			OnKeyPressEv onKeyPress = GetScriptPr<OnKeyPressEv>(controlProps);
			if (onKeyPress != null && onKeyPress.Value != null)
			{
				_script.Add(string.Format("	{0}.onKeyPress := @{1};", controlName, onKeyPress.Value.ToString()));
			}
			// On KeyUp
			OnKeyDownEv onKeyUp = GetScriptPrName<OnKeyDownEv>(controlProps, "Script_OnKeyUp");
			if (onKeyUp != null && onKeyUp.Value != null)
			{
				_script.Add(string.Format("	{0}.OnKeyUp := @{1};", controlName, onKeyUp.Value.ToString()));
			}

			// Font
			if (font != null && !string.IsNullOrEmpty(font.VarName))
			{
				_script.Add(string.Format("	{0}.Font := {1};", controlName, font.VarName));
			}

			// Items
			ItemsPr items = GetScriptPr<ItemsPr>(controlProps);
			if (items != null && items.Value != null)
			{
				// Items.Value must be a string array. Each entry is escaped by InnoString and
				// added in array order.
				string[] itemValues = (string[])items.Value;

				foreach (string itemValue in itemValues)
				{
					_script.Add(string.Format("	{0}.Items.Add('{1}');", controlName, ScriptPr.InnoString(itemValue)));
				}
			}
			// Combo/Dropdown
			if (controlType == "TNewComboBox")
			{
				// Only DropDown mode changes the style, to csDropDownList. Combo mode keeps the
				// default style.
				if (mode != null && mode.Value != null)
				{
					ComboBoxMode modeValue = (ComboBoxMode)mode.Value;
					if (modeValue == ComboBoxMode.DropDown)
					{
						_script.Add(string.Format("	{0}.Style := csDropDownList;", controlName));
					}
				}
			}

			// Picture
			FileNamePr FileNamePr = GetScriptPr<FileNamePr>(controlProps);
			if (FileNamePr != null && FileNamePr.Value != null)
			{
				_script.Add(string.Format("	{0} := ExpandConstant('{{tmp}}\\{1}');", FileNamePr.VarName, Path.GetFileName(FileNamePr.Value.ToString())));
				_script.Add(string.Format("	ExtractTemporaryFile(ExtractFileName({0}));", FileNamePr.VarName));
				_script.Add(string.Format("	{0}.Bitmap.LoadFromFile({1});", controlName, FileNamePr.VarName));
			}
		}

		/// <summary>
		/// Create the fonts for a form in InnoSetup.
		/// </summary>
		/// <param name="formName">NAme of the form.</param>
		private void CreateInnoSetupFonts(string formName)
		{
			// Fonts
			_script.Add("	// Fonts");
			// The reference font for comparison. A control whose font equals it gets no variable
			// and keeps the page's font. It is disposed at the end because Font is disposable.
			Font globalFont = (Font)TypeDescriptor.GetConverter(typeof(Font)).ConvertFromString("Microsoft Sans Serif, 8.25pt");

			foreach (var t in _controlsScriptsPrs.Keys)
			{
                FontPr FontPr = GetScriptPr<FontPr>(_controlsScriptsPrs[t]);
				// Only controls are scanned here. A control's font variable is its Script_Name
				// value plus _Font, for example Label1_Font.
				if (FontPr != null && !FontPr.Value.Equals(globalFont))
				{
					Script_NamePr control_name = GetScriptPr<Script_NamePr>(_controlsScriptsPrs[t]);
					string temp_varname = string.Format("{0}_Font", control_name.Value.ToString());

					_script.Add(string.Format("	{0}: TFont;", temp_varname));
					// Setting VarName is what makes CreateInnoSetupControl write the font
					// definition and the Font assignment for this control.
					FontPr.VarName = temp_varname;
				}
			}
			globalFont.Dispose();
		}

		/// <summary>
		/// Create pictures for an InnoSetup form.
		/// </summary>
		/// <param name="formName">Name of the form.</param>
		private void CreateInnoSetupPictures(string formName)
		{
			_script.Add("	// Pictures");
			foreach (var t in _controlsScriptsPrs.Keys)
			{
				FileNamePr FileNamePr = GetScriptPr<FileNamePr>(_controlsScriptsPrs[t]);
				if (FileNamePr != null && FileNamePr.Value != null)
				{
					Script_NamePr control_name = GetScriptPr<Script_NamePr>(_controlsScriptsPrs[t]);
					// Named after the control's Script_Name value plus _PictureName. It is a
					// String that holds the unpacked file's path.
					string temp_varname = string.Format("{0}_PictureName", control_name.Value.ToString());

					_script.Add(string.Format("	{0}: String;", temp_varname));
					FileNamePr.VarName = temp_varname;
				}
			}
		}
		#region NSIS

		private void CompileNsis(bool fromSave)
		{
            // With this setting on, each Var line below gets /GLOBAL.
            bool controlsGlobalVars = SettingsManager.Instance.LoadBool(SettingsPath.Nsis, SettingsValues.ControlsGlobalVars);

			// Add Page Name as variable
			string FormName = GetControlName(_formScriptPrs);
            
            _script.Add("; Variables (Page & Controls) ");
			// The page and control variables use their Script_Name definition with the page name
			// as parameter.
			_script.Add(string.Format("Var {0}{1}", controlsGlobalVars ? "/GLOBAL " : string.Empty, GetDef(_formScriptPrs, "Script_Name", FormName)));
			// Add Control Variables
			foreach (var t in _controlsScriptsPrs.Keys)
			{
				_script.Add(string.Format("Var {0}{1}", controlsGlobalVars ? "/GLOBAL " : string.Empty, GetDef(_controlsScriptsPrs[t], "Script_Name", FormName)));
			}

			// GI Redraw
			bool GiRedraw = false;
			// A missing or null GiRedrawPr counts as false, so no redraw lines are written.
			GiRedrawPr GiRedrawPr = GetScriptPr<GiRedrawPr>(_formScriptPrs);
			if (GiRedrawPr != null && GiRedrawPr.Value != null)
			{
				GiRedraw = (bool)GiRedrawPr.Value;
			}

			// Generate Event Handlers at top of script
			bool noEventHandlers = false;
			NoEventHandlersPr noEventHandlersPr = GetScriptPr<NoEventHandlersPr>(_formScriptPrs);
			if (noEventHandlersPr != null && noEventHandlersPr.Value != null)
			{
				noEventHandlers = (bool)noEventHandlersPr.Value;
			}

			// NSIS handler functions are written ahead of the page creator function.
			if (!noEventHandlers)
			{
				_script.Add("\n; Event handlers ");

				CreateNsisEventHandlers(_formScriptPrs, fromSave);
				foreach (var t in _controlsScriptsPrs.Keys)
				{
					CreateNsisEventHandlers(_controlsScriptsPrs[t], fromSave);
				}
			}
			else
			{
				_script.Add("\n; Event handlers are not generated - do not forget to define them in your main script file!"); 
			}
            
			// Pagecreator name and type
			string FormName2 = "$" + GetDef(_formScriptPrs, "Script_Name", FormName);
			
			// Function body
			_script.Add("\n; Page creator function");

			// Uninstall pages get the un. prefix on the function and an UninstPage line, as NSIS
			// requires for uninstaller functions. A missing SetupTypePr counts as Install.
			SetupTypePr setupType = GetScriptPr<SetupTypePr>(_formScriptPrs);
			if (setupType != null && setupType.Value != null)
			{
				if ((SetupType)setupType.Value == SetupType.Install)
				{
					_script.Add(string.Format("Function {0}_CreateFunction", FormName));
					PageCreator = string.Format("Page custom {0}_CreateFunction", FormName);
				}
				else
				{
					_script.Add(string.Format("Function un.{0}_CreateFunction", FormName));
					PageCreator = string.Format("UninstPage custom un.{0}_CreateFunction", FormName);
				}
			}
			else
			{
				_script.Add(string.Format("Function {0}_CreateFunction", FormName));
				PageCreator = string.Format("Page custom {0}_CreateFunction", FormName);
			}

			// Fonts as Global Variables
			CreateNsisFonts(FormName);

			// create the page
			_script.Add(string.Format("\n	; {0} (Page)", FormName));

			_script.Add("	nsDialogs::Create 1018");
			// Pop takes the dialog handle from the stack. The value error means creation failed,
			// and the page aborts.
			_script.Add(string.Format("	Pop {0}", FormName2));
			_script.Add(string.Format("	${{If}} {0} == error", FormName2));
			_script.Add("		Abort");
			_script.Add("	${EndIf}");

			// Headers
			_script.Add(string.Format("\n	!insertmacro MUI_HEADER_TEXT \"{0}\" \"{1}\"", ScriptPr.NsisString(GetDef(_formScriptPrs, "Title")), ScriptPr.NsisString(GetDef(_formScriptPrs, "Subtitle"))));

			// Font
			FontPr font = GetScriptPr<FontPr>(_formScriptPrs);
			// The page's font line appears only if its FontPr already has a VarName, because
			// CreateNsisFonts sets names for controls only.
			if (font != null && !string.IsNullOrEmpty(font.VarName))
			{
				_script.Add(string.Format("	SendMessage {0} ${{WM_SETFONT}} {1} 0", FormName2, font.VarName));
			}
			
			// Background & foreground of the form
			ForeColorPr foreColor = GetScriptPr<ForeColorPr>(_formScriptPrs);
			// When only one of the two color properties exists, the missing side is written as
			// transparent. When neither exists, no SetCtlColors line is written.
			string foreProp = "transparent";
			if (foreColor != null && foreColor.Value != null)
			{
				foreProp = ((IScriptNsis)foreColor).Definition(null);
			}

			BackColorPr backColor = GetScriptPr<BackColorPr>(_formScriptPrs);
			string backProp = "transparent";
			if (backColor != null && backColor.Value != null)
			{
				backProp = ((IScriptNsis)backColor).Definition(null);
			}
			if (backColor != null || foreColor != null)
			{
				_script.Add(string.Format("	SetCtlColors {0} {1} {2}", FormName2, foreProp, backProp));
			}
			
			// Page Properties with attributes
			CreateSimplePropWithParam(_formScriptPrs, _designerPlatform, FormName2, new List<Type>
			{
				typeof(OnBackEv),
				typeof(OnClickEv),
				typeof(OnChangeEv),
				typeof(StylePr),
				typeof(ExStylePr),
			});

			// Create Controls
			foreach (var t in _controlsScriptsPrs.Keys)
			{
				// Controls are emitted in the order of the dictionary keys, each preceded by a
				// comment with its name and designer type.
				String CtrlName = GetControlName(_controlsScriptsPrs[t]);
				String CtrlType = GetControlTypeName(_controlsScriptsPrs[t]);

				_script.Add(string.Format("\n	; {0} ({1})", CtrlName, CtrlType));

				CreateNsisControl(_controlsScriptsPrs[t], CtrlName, CtrlType, FormName, GiRedraw);
			}

			// Show the page and Graphical Installer redraw.
			if (GiRedraw)
			{
				_script.Add("\n	# Graphical Installer: draw background properly");
				_script.Add("	${GraphicalInstallerRedrawnsDialogsPage}");

				_script.Add("	nsDialogs::Show");
			}
			else
			{
				_script.Add("\n	nsDialogs::Show");
			}

			// End function
			_script.Add("FunctionEnd");
		}

		private void CreateNsisControl(List<ScriptPr> controlProps, string controlName, string controlType, string formName, bool giRedraw)
		{
            bool controlsGlobalVars = SettingsManager.Instance.LoadBool(SettingsPath.Nsis, SettingsValues.ControlsGlobalVars);

			// Change some Control Types
			CoordinateSystem coordSystem = (CoordinateSystem)GetScriptPr<CoordinatesPr>(_formScriptPrs).Value;
			string pos = ((IScriptNsis)GetScriptPr<LocationPr>(controlProps)).Definition(coordSystem) + ((IScriptNsis)GetScriptPr<SizePr>(controlProps)).Definition(coordSystem);

			// Designer types are mapped to nsDialogs macro names: Text becomes Password or Number
			// by mode, ComboBox becomes DropList in DropDown mode, and TrackBar becomes HTrackBar
			// or VTrackBar. The mapped name drives every later type check in this method.
			if (controlType == "Text")
			{
				ModePr mode = GetScriptPr<ModePr>(controlProps);
				if (mode != null && mode.Value != null)
				{
					TextBoxMode modeValue = (TextBoxMode) mode.Value;

					if (modeValue == TextBoxMode.Password)
					{
						controlType = "Password";
					}
					else if (modeValue == TextBoxMode.Number)
					{
						controlType = "Number";
					}
				}
			}
			if (controlType == "ComboBox")
			{
				ModePr mode = GetScriptPr<ModePr>(controlProps);
				if (mode != null && mode.Value != null)
				{
					ComboBoxMode modeValue = (ComboBoxMode)mode.Value;

					if (modeValue == ComboBoxMode.Combo)
					{
						controlType = "ComboBox";
					}
					else if (modeValue == ComboBoxMode.DropDown)
					{
						controlType = "DropList";
					}
				}
			}
			if (controlType == "TrackBar")
			{
				OrientationPr orientation = GetScriptPr<OrientationPr>(controlProps);

				if (orientation != null && orientation.Value != null)
				{
					TrackBarOrientation orientationValue = (TrackBarOrientation)orientation.Value;

					if (orientationValue == TrackBarOrientation.Horizontal)
					{
						controlType = "HTrackBar";
					}
					else if (orientationValue == TrackBarOrientation.Vertical)
					{
						controlType = "VTrackBar";
					}
				}
			}

			// First Line of Control creation - CurName, Position and Text
			_script.Add(string.Format("	${{NSD_Create{0}}} {1} \"{2}\"", controlType, pos, ScriptPr.NsisString(GetDef(controlProps, "Text"))));

			// Control Name
			string controlName2 = "$" + GetDef(controlProps, "Script_Name", formName);
			// The create macro leaves the new handle on the stack, and Pop stores it in '$' plus
			// the control's Script_Name definition. All later lines refer to the control through
			// that variable.
			_script.Add(string.Format("	Pop {0}", controlName2));

			// Control Properties with attributes
			CreateSimplePropWithParam(controlProps, _designerPlatform, controlName2, new List<Type>
			{
				typeof(EnabledPr),
				typeof(VisiblePr),
				typeof(OnClickEv),
				typeof(OnChangeEv),
				typeof(StylePr),
				typeof(ExStylePr),
				typeof(CheckedrPr),
				typeof(MultilinePr),
				typeof(MaxLengthPr),
				typeof(ReadOnlyPr),
				typeof(RTFTextPr),
			});

			// Font
			FontPr font = GetScriptPr<FontPr>(controlProps);
			if (font != null && !string.IsNullOrEmpty(font.VarName))
			{
				_script.Add(string.Format("	SendMessage {0} ${{WM_SETFONT}} {1} 0", controlName2, font.VarName));
			}

			// Background & foreground of the control
			ForeColorPr foreColor = GetScriptPr<ForeColorPr>(controlProps);
			string foreProp = "transparent";
			if (foreColor != null && foreColor.Value != null)
			{
				foreProp = ((IScriptNsis)foreColor).Definition(null);
			}

			BackColorPr backColor = GetScriptPr<BackColorPr>(controlProps);
			string backProp = "transparent";
			if (backColor != null && backColor.Value != null)
			{
				backProp = ((IScriptNsis)backColor).Definition(null);
			}
			if (backColor != null || foreColor != null)
			{
				_script.Add(string.Format("	SetCtlColors {0} {1} {2}", controlName2, foreProp, backProp));
			}
			
			// Determine if Control Redraw is needed (Label, CheckBox and RadioButton)
			if (giRedraw)
			{
				// Only these three mapped types get the redraw line, which comes from the page's
				// GiRedrawPr definition for that type. It is skipped when empty.
				if (controlType == "Label" || controlType == "CheckBox" || controlType == "RadioButton")
				{
					string redraw = ((IScriptNsis)GetScriptPr<GiRedrawPr>(_formScriptPrs)).Definition(controlType);

					if (!string.IsNullOrEmpty(redraw))
					{
						_script.Add(string.Format("{0} {1}", redraw, controlName2));
					}
				}
			}
			
			// Items
			ItemsPr items = GetScriptPr<ItemsPr>(controlProps);
			if (items != null && items.Value != null)
			{
				string[] itemsArray = (string[]) items.Value;

				// Items are added with the combo macro or the list macro depending on the mapped
				// type. Any other type ignores Items.
				if (controlType == "ComboBox" || controlType == "DropList")
				{
					foreach (String text in itemsArray)
					{
						_script.Add(string.Format("	${{NSD_CB_AddString}} {0} \"{1}\"", controlName2, ScriptPr.NsisString(text)));
					}
				}
				if (controlType == "ListBox")
				{
					foreach (String text in itemsArray)
					{
						_script.Add(string.Format("	${{NSD_LB_AddString}} {0} \"{1}\"", controlName2, ScriptPr.NsisString(text)));
					}
				}
			}

			SelectedItemPr selected = GetScriptPr<SelectedItemPr>(controlProps);
			if (selected != null && selected.Value != null)
			{
				// The selection is passed as a string to select, so it must equal one of the items
				// added above.
				if (controlType == "ComboBox" || controlType == "DropList")
				{
					_script.Add(string.Format("	${{NSD_CB_SelectString}} {0} \"{1}\"", controlName2, selected.Value.ToString()));
				}
				if (controlType == "ListBox")
				{
					_script.Add(string.Format("	${{NSD_LB_SelectString}} {0} \"{1}\"", controlName2, selected.Value.ToString()));
				}
			}
			
			// Picture
			FileNamePr FileNamePr = GetScriptPr<FileNamePr>(controlProps);
			if (FileNamePr != null && FileNamePr.Value != null)
			{
				// Example: a control Logo with file img\a.bmp packs the file as
				// $PLUGINSDIR\Logo.bmp. FileInfo.FullName resolves a relative path against the
				// current directory at compile time.
				FileInfo file = new FileInfo(FileNamePr.Value.ToString());

				_script.Add(string.Format("	File \"/oname=$PLUGINSDIR\\{0}{1}\" \"{2}\"", controlName, file.Extension, file.FullName));

				string tempVarName = string.Format("var{0}.{1}.Image", formName, controlName);
				// Declared inside the page's function, where NSIS takes only global variables.
				_script.Add(string.Format("	Var /GLOBAL {0}", tempVarName));

				// A missing or null StretchedPr counts as false and selects NSD_SetImage. The
				// image handle is stored in the global variable declared above.
				bool Stretched = false;
				StretchedPr StretchedPr = GetScriptPr<StretchedPr>(controlProps);
				if (StretchedPr != null && StretchedPr.Value != null)
				{
					Stretched = (bool)StretchedPr.Value;
				}

				if (Stretched)
				{
					_script.Add(string.Format("	${{NSD_SetStretchedImage}} {0} \"$PLUGINSDIR\\{1}{2}\" ${3}", controlName2, controlName, file.Extension, tempVarName));
				}
				else
				{
					_script.Add(string.Format("	${{NSD_SetImage}} {0} \"$PLUGINSDIR\\{1}{2}\" ${3}", controlName2, controlName, file.Extension, tempVarName));                    
				}
			}

			// Trackbar settings
			if (controlType == "HTrackBar" || controlType == "VTrackBar") 
			{
				// Unset values default to a minimum of 0, a maximum of 100, a tick frequency of 1
				// and a position of 50.
				MinPr MinPr = GetScriptPr<MinPr>(controlProps);
				int i = 0;
				if (MinPr != null && MinPr.Value != null)
				{
					i = (int)MinPr.Value;
				}
				
				_script.Add(string.Format("	${{NSD_TrackBar_SetRangeMin}} {0} {1}", controlName2, i));

				MaxPr MaxPr = GetScriptPr<MaxPr>(controlProps);
				i = 100;
				if (MaxPr != null && MaxPr.Value != null)
				{
					i = (int)MaxPr.Value;
				}
				
				_script.Add(string.Format("	${{NSD_TrackBar_SetRangeMax}} {0} {1}", controlName2, i));

				TickFreqPr TickFreqPr = GetScriptPr<TickFreqPr>(controlProps);
				i = 1;
				if (TickFreqPr != null && TickFreqPr.Value != null)
				{
					i = (int)TickFreqPr.Value;
				}
				
				_script.Add(string.Format("	${{NSD_TrackBar_SetTicFreq}} {0} {1}", controlName2, i));

				ValuePr ValuePr = GetScriptPr<ValuePr>(controlProps);
				i = 50;
				if (ValuePr != null && ValuePr.Value != null)
				{
					i = (int)ValuePr.Value;
				}
				
				_script.Add(string.Format("	${{NSD_TrackBar_SetPos}} {0} {1}", controlName2, i));
			}
		}

		private void CreateNsisEventHandlers(List<ScriptPr> scriptPrs, bool fromSave)
		{
            // Reads the FillEvents setting from the Inno Setup settings path.
            bool fillEvents = SettingsManager.Instance.LoadBool(SettingsPath.InnoSetup, SettingsValues.FillEvents);

			foreach (string eventName in _NsisEventNames)
			{
				// The property's Value is the function name. GetVal skips null Values, so an event
				// without a name writes nothing.
				string ev = GetVal(scriptPrs, eventName);
				if (!string.IsNullOrEmpty(ev))
				{
					string evBody = GetNsisEventBody(eventName, scriptPrs);

					_script.Add(string.Format("Function {0}", ev));
					if (evBody != null) // Body for Event is found - code will be generated here
					{
						if (!fromSave)
						{
							_script.Add("\t" + string.Format("/* !!! Body of {0} is commented out because the script is compiled from Install Designer. !!!\n", ev));
						}
						_script.Add(string.Format("	{0}", evBody));
						if (!fromSave)
						{
							_script.Add("\n	/* !!! When the script is saved, these comments are automatically removed. !!! */");
						}
					}
					else if (fillEvents)
					{
						_script.Add(string.Format("	MessageBox MB_OK|MB_ICONINFORMATION 'Event: {0}'", ev));
					}
					else
					{
						_script.Add("	" + string.Format("/* The body of {0} goes here... */", ev));
					}
					_script.Add("FunctionEnd\n");
				}
			}
		}
        
        private string GetNsisEventBody(string eventName, List<ScriptPr> scriptPrs)
        {
            // Stays null when no body is stored, so CreateNsisEventHandlers writes the stub or the
            // message instead.
            string evBody = null;

            // Each of the three events has its own body property type, so the body is found by
            // type alone.
            switch (eventName)
            {
                case "Script_OnClick":
                    OnClickBodyEv onClickBodyEv = GetScriptPr<OnClickBodyEv>(scriptPrs);
                    if (onClickBodyEv != null && onClickBodyEv.Value != null)
                    {
                        evBody = ((ScriptData)onClickBodyEv.Value).Script.Trim();
                    }
                    break;
                case "OnBack":
                    OnBackBodyEv onBackBodyEv = GetScriptPr<OnBackBodyEv>(scriptPrs);
                    if (onBackBodyEv != null && onBackBodyEv.Value != null)
                    {
                        evBody = ((ScriptData)onBackBodyEv.Value).Script.Trim();
                    }
                    break;
                case "Script_OnChange":
                    OnChangeBodyEv onChangeBodyEv = GetScriptPr<OnChangeBodyEv>(scriptPrs);
                    if (onChangeBodyEv != null && onChangeBodyEv.Value != null)
                    {
                        evBody = ((ScriptData)onChangeBodyEv.Value).Script.Trim();
                    }
                    break;
            }

            return evBody;
        }
        

		/// <summary>
		/// Font variables are declared inside the page function with /GLOBAL. Example: page Welcome
		/// and control Label1 give varWelcome.Label1.Font. VarName keeps the '$' so later
		/// SendMessage lines can use it as is, and the FontPr definition that fills the variable
		/// follows right after.
		/// </summary>
		private void CreateNsisFonts(string formName)
		{
			// Fonts as Global Var
			_script.Add("	; Fonts");
			Font globalFont = (Font)TypeDescriptor.GetConverter(typeof(Font)).ConvertFromString("Microsoft Sans Serif, 8.25pt");

			foreach (var t in _controlsScriptsPrs.Keys)
			{
				FontPr FontPr = GetScriptPr<FontPr>(_controlsScriptsPrs[t]);
				if (FontPr != null && !FontPr.Value.Equals(globalFont))
				{
					Script_NamePr control_name = GetScriptPr<Script_NamePr>(_controlsScriptsPrs[t]);
					
					string temp_varname = string.Format("var{0}.{1}.Font", formName, control_name.Value.ToString());
					_script.Add("	Var /GLOBAL " + temp_varname);

					FontPr.VarName = "$" + temp_varname;
					_script.Add("	" + ((IScriptNsis)FontPr).Definition(null));
				}
			}
			globalFont.Dispose();
		}

		#endregion

		#region Tools

		/// <summary>
		/// Generate all the controls with a simple property (for example ForeColorPr).
		/// </summary>
		/// <param name="controlProps">List of Scripting Properties (e.g. from Page, Control).</param>
		/// <param name="designerPlatform">Platform to generate for (NSIS or InnoSetup).</param>
		/// <param name="param">Additional parameters.</param>
		/// <param name="propsList">List of properties to add.</param>
		private void CreateSimplePropWithParam(List<ScriptPr> controlProps, DesignerPlatform designerPlatform, object param, List<Type> propsList)
		{
			// Walks the requested types in list order, so the order of the output lines follows
			// propsList. A property that is missing or has a null Value is skipped, and so is one
			// whose definition is empty.
			foreach (Type typeProp in propsList)
			{
				ScriptPr prop = (ScriptPr) GetScriptPrType(controlProps, typeProp);
				string def = string.Empty;

				if (prop != null && prop.Value != null)
				{
                    if (_designerPlatform == DesignerPlatform.Nsis)
                    {
                        // The Definition comes from the interface that matches the compiled
                        // platform, with param as the control or page name.
                        def = (prop as IScriptNsis).Definition(param);
                    }
					else if (_designerPlatform == DesignerPlatform.InnoSetup)
					{
						def = (prop as IScriptInno).Definition(param);
					}
					
					if (!string.IsNullOrEmpty(def))
					{
						_script.Add(def);
					}
				}
			}
		}

		private T GetScriptPr<T>(List<ScriptPr> properties) where T : ScriptPr
		{
			// Matches on the exact runtime type, so a subclass of T does not match. Returns the
			// first match, or null if there is none.
			return (T) properties.Where(x => x.GetType() == typeof(T)).FirstOrDefault();
		}

		private T GetScriptPrName<T>(List<ScriptPr> properties, string name) where T : ScriptPr
		{
			// Used where several properties share a type, such as OnBackButtonClickEv for the
			// Back, Next and ShouldSkip events.
			return (T)properties.Where(x => x.GetType() == typeof(T) && x.Name == name).FirstOrDefault();
		}

		private object GetScriptPrType(List<ScriptPr> properties, Type type)
		{
			return properties.Where(x => x.GetType() == type).FirstOrDefault();
		}

		/// <summary>
		/// Returns the raw Value of the first Script_Name property, unlike GetDef, which returns
		/// that property's platform definition. Returns empty if there is none.
		/// </summary>
		private string GetControlName(List<ScriptPr> properties)
		{
			foreach (ScriptPr prop in properties)
			{
				if (prop.Name == "Script_Name")
				{
					return prop.Value.ToString();
				}
			}

			return string.Empty;
		}
		
		public string GetControlTypeName(List<ScriptPr> properties)
		{
			foreach (ScriptPr prop in properties)
			{
				if (prop.Name == "Script_Name")
				{
					Script_NamePr script_NamePr = (Script_NamePr) prop;

					// TypeNames is indexed by the platform's integer enum value, so its order must
					// follow DesignerPlatform.
					return script_NamePr.TypeNames[(int) _designerPlatform];
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Returns value of Definition of a given Property if it is found in List.
		/// </summary>
		private string GetDef(List<ScriptPr> properties, string property, string param = "")
		{
			// Takes the first property with a matching Name and returns its Definition for the
			// current platform. Returns empty if there is no such property, or if the platform is
			// neither NSIS nor Inno Setup.
			foreach (ScriptPr prop in properties)
			{
				if (prop.Name == property)
				{
					switch (_designerPlatform)
					{
                        case DesignerPlatform.Nsis:
							return ((IScriptNsis)prop).Definition(param);
						case DesignerPlatform.InnoSetup:
							return ((IScriptInno)prop).Definition(param);
					}
					
				}
			}

			return string.Empty;
		}
        
		/// <summary>
		/// Returns Value of a given property if it is found in List.
		/// </summary>
		private string GetVal(List<ScriptPr> properties, string property)
		{
			// Skips properties whose Value is null, so a later property with the same name can
			// still match. Returns null if none does.
			foreach (ScriptPr prop in properties)
			{
				if (prop.Name == property && prop.Value != null)
				{
					return prop.Value.ToString();
				}
			}

			return null;
		}

		#endregion

		#region Form and Controls

		public void SetForm(List<ScriptPr> list)
		{
			// Starting a new page also drops every control added earlier, so SetForm must come
			// before the AddControl calls for that page.
			_formScriptPrs = list;
			_controlsScriptsPrs = new Dictionary<int, List<ScriptPr>>();
		}

		public void AddControl(List<ScriptPr> controlPrs)
		{
			// The key is the current count, so with insert-only use the keys run 0, 1, 2… in the
			// order of addition.
			int Count = _controlsScriptsPrs.Keys.Count;
			_controlsScriptsPrs.Add(Count, controlPrs);
		} 

		#endregion
	}
}
