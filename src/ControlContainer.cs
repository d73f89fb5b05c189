/*
 * Hosts an installer page being designed, and turns it into a JSON designer file and a generated
 * script, or rebuilds it from such a file. Compile and Save both collect property lists through
 * MainForm.PropertyWindow.GetObjectScriptValues for the page and each child control. Compile feeds
 * those lists to a Scriptomator built for the platform, and Save wraps them in ContainerSerializer
 * records. OpenContainer goes the other way, creating each control through ControlFactory and
 * applying its properties. The grid settings are static, so every instance shares them, and each
 * constructor reloads them from the settings store.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using InstallDesigner.Common;
using InstallDesigner.Controls;
using InstallDesigner.Scripts;
using InstallDesigner.Settings;

namespace InstallDesigner
{
	/// <summary>
	/// One saved control: the type name Scriptomator derives from its properties, plus the property
	/// list itself.
	/// </summary>
	[Serializable]
	public class ControlSerializer
	{
		public string Type;
		public List<ScriptPr> Properties;
	}
	
	/// <summary>
	/// Root of the designer JSON file: the platform, the page's own properties in Designer, and one
	/// entry per child in Controls order.
	/// </summary>
	[Serializable]
	public class ContainerSerializer
	{
		public DesignerPlatform Platform;
		public ControlSerializer Designer;
		public List<ControlSerializer> Controls;
	}
	
	public class ControlContainer : ScriptForm
	{
		private System.ComponentModel.Container components;
		private Scriptomator _scriptomator;
		private DesignerPlatform _designerPlatform;
		private string _controlName;
		
		public delegate void AfterControlCreatedHandler(Control control);
		/// <summary>
		/// Raised by OpenContainer once for each control it creates, after that control has been
		/// added to Controls.
		/// </summary>
		public event AfterControlCreatedHandler AfterControlCreatedEvent;

        /// <summary>
        /// Read by the Paint handler; any constructor overwrites all three values for every open
        /// page.
        /// </summary>
        public static int GridSize = 10;
        public static bool ShowGrid = true;
        public static bool SnapGrid = false;
		
        public ControlContainer(string controlName, DesignerPlatform designerPlatform) : base(controlName)
		{
			InitializeComponent();
			
			_controlName = controlName;
			_designerPlatform = designerPlatform;
			_scriptomator = new Scriptomator(designerPlatform);
			
			this.Name = _controlName;
			this.Text = _controlName;
			this.Coordinates = CoordinateSystem.Default;
			this.ShowType = ShowType.Page;
			this.StartPage = StartPage.wpWelcome;
			this.SetupType = SetupType.Install;

            ControlContainer.GridSize = SettingsManager.Instance.LoadInt(SettingsPath.General, SettingsValues.GridSize);
            ControlContainer.ShowGrid = SettingsManager.Instance.LoadBool(SettingsPath.General, SettingsValues.ShowGrid);
            ControlContainer.SnapGrid = SettingsManager.Instance.LoadBool(SettingsPath.General, SettingsValues.SnapToGrid);

            SetControlStyleExStyle(this);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MinimizeBox = false;
            MaximizeBox = false;
            ControlBox = false;
            // InitializeComponent's 416x462 size stays only if the platform matches neither case
            // in FixCorrectSize.
            FixCorrectSize();
		}
		
	    /// <summary>
	    /// Nsis pages become 450x228 and InnoSetup pages 516x309; any other platform value leaves
	    /// ClientSize unchanged.
	    /// </summary>
	    public void FixCorrectSize()
		{
			switch( _designerPlatform ) {
				case DesignerPlatform.Nsis:
                    this.ClientSize = new Size(450, 228);

					break;
				case DesignerPlatform.InnoSetup:
					this.ClientSize = new Size(516, 309);

					break;
			}
		}

		/// <summary>
		/// Finds the Style and ExStyle properties by name through TypeDescriptor and returns
		/// untouched if the control has no Style. A control with Style must also have ExStyle. Each
		/// call assigns new lists with every flag false, replacing earlier choices.
		/// </summary>
		public static void SetControlStyleExStyle(Control ctrl)
		{
			PropertyDescriptorCollection props = TypeDescriptor.GetProperties(ctrl);

            PropertyDescriptor styleProp;
            PropertyDescriptor extStyleProp;
			
			styleProp = props["Style"];
			extStyleProp = props["ExStyle"];
            
			if( styleProp == null )
				return;

            styleProp.SetValue(ctrl, BuildStyle());
            extStyleProp.SetValue(ctrl, BuildExStyle());
		}

		/// <summary>
		/// Ten window-style flags, all cleared; the handler routes edits made inside the list to
		/// the property window.
		/// </summary>
		public static GridCheckBoxList BuildStyle()
		{
            GridCheckBoxList gridCheckBoxList = new GridCheckBoxList("Style");

            gridCheckBoxList.PropertyValueChanged += GridCheckBoxList_PropertyValueChanged;
            
			gridCheckBoxList.Values = new Dictionary<string, bool>
			{
				{ "WS_CHILD", false },
				{ "WS_VISIBLE", false },
				{ "WS_DISABLED", false },
				{ "WS_CLIPSIBLINGS", false },
				{ "WS_CLIPCHILDREN", false },
	            { "WS_MAXIMIZE", false },
	            { "WS_VSCROLL", false },
	            { "WS_HSCROLL", false },
	            { "WS_GROUP", false },
	            { "WS_TABSTOP", false }
	        };

			return gridCheckBoxList;
		}
		
		/// <summary>
		/// Nineteen extended-style flags, all cleared, wired to the same property-window handler as
		/// BuildStyle.
		/// </summary>
		public static GridCheckBoxList BuildExStyle()
        {
            GridCheckBoxList gridCheckBoxList = new GridCheckBoxList("ExStyle");

            gridCheckBoxList.PropertyValueChanged += GridCheckBoxList_PropertyValueChanged;

			gridCheckBoxList.Values = new Dictionary<string, bool>
			{
	        	{ "WS_EX_DLGMODALFRAME", false },
	            { "WS_EX_NOPARENTNOTIFY", false },
	            { "WS_EX_TOPMOST", false },
	            { "WS_EX_ACCEPTFILES", false },
	            { "WS_EX_TRANSPARENT", false },
	            { "WS_EX_MDICHILD", false },
	            { "WS_EX_TOOLWINDOW", false },
	            { "WS_EX_WINDOWEDGE", false },
	            { "WS_EX_CLIENTEDGE", false },
	            { "WS_EX_CONTEXTHELP", false },
	            { "WS_EX_RIGHT", false },
	            { "WS_EX_LEFT", false },
	            { "WS_EX_RTLREADING", false },
	            { "WS_EX_LTRREADING", false },
	            { "WS_EX_LEFTSCROLLBAR", false },
	            { "WS_EX_RIGHTSCROLLBAR", false },
	            { "WS_EX_CONTROLPARENT", false },
	            { "WS_EX_STATICEDGE", false },
	            { "WS_EX_APPWINDOW", false }
	        };

			return gridCheckBoxList;
        }
		
		/// <summary>
		/// Same pattern as SetControlStyleExStyle, but for the single Anchors property; controls
		/// without it are skipped.
		/// </summary>
		public static void SetControlAnchors(Control ctrl)
		{
			PropertyDescriptorCollection props = TypeDescriptor.GetProperties(ctrl);
 
            PropertyDescriptor anchorsProp;
			anchorsProp = props["Anchors"];
            
			if( anchorsProp == null )
				return;
			
            anchorsProp.SetValue(ctrl, BuildAnchors());
		}
		
		public static GridCheckBoxList BuildAnchors()
		{
			GridCheckBoxList gridCheckBoxList = new GridCheckBoxList("Anchors");

            gridCheckBoxList.PropertyValueChanged += GridCheckBoxList_PropertyValueChanged;
            
			gridCheckBoxList.Values = new Dictionary<string, bool>
			{
	        	{ "akLeft", false },
	            { "akTop", false },
	            { "akRight", false },
	            { "akBottom", false },
	        };

			return gridCheckBoxList;
		}

        /// <summary>
        /// Lets a change inside a check-box list take the same path as a direct edit in the
        /// property grid.
        /// </summary>
        public static void GridCheckBoxList_PropertyValueChanged(object sender,
            PropertyValueChangedEventArgs e)
        {
            MainForm.PropertyWindow._propertyGrid_PropertyValueChanged(sender, e);
        }
        
		void ControlContainer_Load(object sender, EventArgs e)
		{
		}
		
		protected override void Dispose(bool disposing)
		{
			if( disposing && (components != null) ) {
				components.Dispose();
			}
			
			base.Dispose(disposing);
		}

        private void InitializeComponent()
        {
            // The base size of the Windows dialog font, so the page keeps its sizes there. Mono's
            // default font measures wider, and the page would scale itself when first shown.
            if (!MessageFilter.IsMono)
                this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(416, 462);
            this.Name = "ControlContainer";
            this.Text = "MyForm";
            this.Load += new System.EventHandler(this.ControlContainer_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ControlContainer_Paint);


        }

	void ControlContainer_Paint(object sender, PaintEventArgs e)
		{
			// The grid is drawn only when the page is embedded rather than a top-level window.
			// When ShowGrid is off, the spacing becomes 1000, larger than any page size set here.
			if( !TopLevel )
                ControlPaint.DrawGrid(e.Graphics, this.ClientRectangle, new Size(ControlContainer.ShowGrid ? ControlContainer.GridSize : 1000, ControlContainer.ShowGrid ? ControlContainer.GridSize : 1000), Color.Red);
		}
		
        /// <summary>
        /// Packs the key and the modifier flag into SetKeyEventArgs and hands them to OnSetKey.
        /// </summary>
        public void SetKeyDown(KeyEvent key, bool shiftCtrl)
		{
			SetKeyEventArgs e = new SetKeyEventArgs();
			
			e.Key = key;
			e.ShiftCtrl = shiftCtrl;
			OnSetKey(e);
		}

		public string GetPageFunctions()
		{
			return _scriptomator.PageCreator;
		}
		
		/// <summary>
		/// Gives Scriptomator the page's properties first, then the children in two passes:
		/// GroupBox and Panel controls, then everything else. For example, children [Button, Panel,
		/// Label] arrive as Panel, Button, Label. Each property passes through ObjectCopier.Clone
		/// before being added, and the method returns Scriptomator.Script after Compile.
		/// </summary>
		public string Compile(string trialMessage, bool fromSave)
		{
			this._scriptomator.SetForm( MainForm.PropertyWindow.GetObjectScriptValues(this, _designerPlatform) );
			
			foreach( Control ctrl in this.Controls ) {
				
				if( ctrl is GroupBox || ctrl is Panel ) {
					List<ScriptPr> scriptPr = new List<ScriptPr>();
					
					foreach( ScriptPr sp in MainForm.PropertyWindow.GetObjectScriptValues(ctrl, _designerPlatform) ) {
						ScriptPr scriptProp = new ScriptPr();

                        scriptProp = ObjectCopier.Clone(sp);

                        scriptPr.Add(scriptProp);
					}

					this._scriptomator.AddControl(scriptPr);
				}
			}

            foreach (Control ctrl in this.Controls)
            {
				if( (!(ctrl is GroupBox)) && (!(ctrl is Panel)) ) {
					List<ScriptPr> scriptPr = new List<ScriptPr>();

                    foreach (ScriptPr sp in MainForm.PropertyWindow.GetObjectScriptValues(ctrl, _designerPlatform))
                    {
                        ScriptPr scriptProp = new ScriptPr();

                        scriptProp = ObjectCopier.Clone(sp);

                        scriptPr.Add(scriptProp);
                    }

                    this._scriptomator.AddControl(scriptPr);
				}
			}

            this._scriptomator.Compile(trialMessage, fromSave);

            return this._scriptomator.Script;
        }
		
		/// <summary>
		/// The JSON result is kept, but the script is still written even when the JSON write
		/// failed. An exception from Compile or the file write returns false; otherwise the JSON
		/// result is returned.
		/// </summary>
		public bool Save(string designerFile, string scriptFile)
		{
			ContainerSerializer containerSerializer = new ContainerSerializer();
            containerSerializer.Platform = _designerPlatform;
            // Children are saved in Controls order, unlike Compile's containers-first order.
            containerSerializer.Controls = new List<ControlSerializer>(this.Controls.Count);

			List<ScriptPr> form = MainForm.PropertyWindow.GetObjectScriptValues(this, _designerPlatform);
            
			containerSerializer.Designer = 
				new ControlSerializer() { Type = _scriptomator.GetControlTypeName(form), Properties = form };

            foreach (Control ctrl in this.Controls)
            {
                List<ScriptPr> tempScriptPr = new List<ScriptPr>();
                List<ScriptPr> scriptProps = MainForm.PropertyWindow.GetObjectScriptValues(ctrl, _designerPlatform);

                foreach (ScriptPr scriptPr in scriptProps)
                {
                    ScriptPr scriptProp = new ScriptPr();

                    // Child properties with a null Value are left out of the file; the page's own
                    // properties are saved unfiltered.
                    if (scriptPr.Value == null)
                        continue;

                    scriptProp = ObjectCopier.Clone(scriptPr);
                    
                    tempScriptPr.Add(scriptProp);
                }

				containerSerializer.Controls.Add(new ControlSerializer()
				                                 {
				                                 	Type = _scriptomator.GetControlTypeName(tempScriptPr),
				                                 	Properties = tempScriptPr
				                                 });
			}
			
			bool result = JsonSerializer.WriteToJsonFile( designerFile, containerSerializer, false );
					
			try {
				File.WriteAllText(scriptFile, Compile(null, true));
				
				return result;
			}
			catch( Exception ) {
				return false;
			}
		}
		
		/// <summary>
		/// Passes false for setControlsDefs, so the Style, ExStyle and Anchors values loaded from
		/// the file are kept.
		/// </summary>
		public bool Open(string designerFile, out string containerName)
		{
			ContainerSerializer containerSerializer = JsonSerializer.ReadFromJsonFile<ContainerSerializer>( designerFile );
			
			return OpenContainer(containerSerializer, false, out containerName);
		}
		
		/// <summary>
		/// containerName is "Dialog" unless the page has a Script_Name property. Any exception ends
		/// the load with result false, and controls added before it stay on the page.
		/// EnumerateControls runs in every case.
		/// </summary>
		public bool OpenContainer(ContainerSerializer containerSerializer, bool setControlsDefs, out string containerName)
		{
			bool result = (containerSerializer != null);
			containerName = "Dialog";
						
			if( result ) {
				
				try {
					// The platform stored in the file replaces the constructor's and decides which
					// default lists are applied below.
					_designerPlatform = containerSerializer.Platform;

					Hashtable oned = new Hashtable();

					// For a repeated property name the first value wins, as for the controls.
					foreach( ScriptPr kv in containerSerializer.Designer.Properties ) {
						if( oned.ContainsKey(kv.Name) )
							continue;
						oned.Add(kv.Name, kv.Value);
						
						if( kv.Name == "Script_Name" && kv.Value != null )
							containerName = kv.Value.ToString();
					}

                    // The page's properties are applied before any child is created.
                    ControlFactory.SetControlPropertiesWithTypes(this, oned);
					
					int i = 0;
					
					foreach( ControlSerializer ctrlSers in containerSerializer.Controls ) {
						// The counter advances for every control, named or not, so an unnamed
						// third control becomes Control3 even if the first two had a Script_Name.
						string name = string.Format("Control{0}", ++i);
						ScriptPr propertyConverter = ctrlSers.Properties.Find( x => x.Name == "Script_Name" );
						
						if( propertyConverter != null && propertyConverter.Value != null )
							name = propertyConverter.Value.ToString();
						
						Control ctrl = ControlFactory.CreateControl( ctrlSers.Type, "", name );
						Hashtable ht = new Hashtable();
						
						foreach( ScriptPr scriptPr in ctrlSers.Properties ) {
							// Properties with a null or empty name are dropped; as with the page,
							// the first value for a name wins.
							if( !string.IsNullOrEmpty(scriptPr.Name) && !ht.ContainsKey(scriptPr.Name) )
								ht.Add( scriptPr.Name, scriptPr.Value );
						}
						
                        ControlFactory.SetControlPropertiesWithTypes(ctrl, ht);
						
						// When set, Nsis controls get fresh all-false Style and ExStyle lists and
						// InnoSetup controls a fresh Anchors list, overriding the loaded values.
						if( setControlsDefs ) {
							if( this._designerPlatform == DesignerPlatform.Nsis )
						       SetControlStyleExStyle(ctrl);
							else if( _designerPlatform == DesignerPlatform.InnoSetup )
								SetControlAnchors(ctrl);
						}
						
						// The control is parented before the event fires, so handlers see it on
						// the page.
						this.Controls.Add(ctrl);

                        if (AfterControlCreatedEvent != null)
                            AfterControlCreatedEvent(ctrl);
					}
				}
				catch( Exception ) {
					result = false;
				}
			}

            MainForm.PropertyWindow.EnumerateControls(this);

            return result;
		}
	}
}
