using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using InstallDesigner.Common;
using InstallDesigner.Scripts;

namespace InstallDesigner
{
    /// <summary>
    /// The properties of the selected control or page: a list that names the page and every
    /// control on it, a search box, and a grid with only the platform's script properties.
    /// </summary>
    public class PropertyWindow : UserControl
    {
        private readonly PropertiesEvaluator _propertiesEvaluator = new PropertiesEvaluator();
        private readonly ComboBox _comboControls;
        private readonly SearchEditBox _searchEditBox;
        private readonly PropertyGrid _propertyGrid;
        private DesignerPlatform _designerPlatform;
        private Control _selectedObject;
        private bool _enumerating;

        /// <summary>
        /// Raised after a property of the selected object was changed in the grid or in one of
        /// its check lists; sender is the changed object.
        /// </summary>
        public event PropertyValueChangedEventHandler PropertyValueChanged;

        /// <summary>
        /// Raised when a control or the page is picked in the list.
        /// </summary>
        public event Action<Control> ObjectPicked;

        public PropertyWindow()
        {
            _comboControls = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
            _searchEditBox = new SearchEditBox { Dock = DockStyle.Top };
            _propertyGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, PropertySort = PropertySort.Categorized };

            Controls.Add(_propertyGrid);
            Controls.Add(_searchEditBox);
            Controls.Add(_comboControls);

            _comboControls.SelectedIndexChanged += _comboControls_SelectedIndexChanged;
            _searchEditBox.OnSearch += filter => ShowProperties();
            _propertyGrid.PropertyValueChanged += _propertyGrid_PropertyValueChanged;
        }

        public Control SelectedObject
        {
            get { return _selectedObject; }
        }

        public List<ScriptPr> GetObjectScriptValues(object selectedObject, DesignerPlatform designerPlatform)
        {
            return _propertiesEvaluator.GetObjectScriptValues(selectedObject, designerPlatform);
        }

        /// <summary>
        /// Shows the object's properties for the platform, filtered by the search box; null
        /// empties the grid.
        /// </summary>
        public void SelectObject(Control selectedObject, DesignerPlatform designerPlatform)
        {
            _selectedObject = selectedObject;
            _designerPlatform = designerPlatform;
            ShowProperties();

            _enumerating = true;
            _comboControls.SelectedItem = selectedObject;
            _enumerating = false;
        }

        /// <summary>
        /// Fills the list with the page and its controls; null empties it.
        /// </summary>
        public void EnumerateControls(ControlContainer controlContainer)
        {
            _enumerating = true;
            _comboControls.BeginUpdate();
            _comboControls.Items.Clear();

            if (controlContainer != null)
            {
                _comboControls.Items.Add(controlContainer);
                foreach (Control control in controlContainer.Controls)
                    _comboControls.Items.Add(control);
            }

            if (_selectedObject != null && _comboControls.Items.Contains(_selectedObject))
                _comboControls.SelectedItem = _selectedObject;

            _comboControls.EndUpdate();
            _enumerating = false;
        }

        /// <summary>
        /// Builds the grid's object again from the selection, after its values changed elsewhere.
        /// </summary>
        public void ShowProperties()
        {
            _propertyGrid.SelectedObject = _selectedObject == null ? null
                : _propertiesEvaluator.FilterObjectProperties(_selectedObject, _searchEditBox.SearchText, _designerPlatform);
        }

        public void _propertyGrid_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            // The grid's own report takes the value from before the edit; Mono's grid reports the
            // new value as the old one.
            var edited = _propertyGrid.SelectedObject as DynamicTypeDescriptor;
            if (sender == _propertyGrid && edited != null)
                e = new PropertyValueChangedEventArgs(e.ChangedItem, edited.OldValue);
            PropertyValueChanged?.Invoke(_selectedObject, e);

            // A rename shows in the list at once.
            _enumerating = true;
            int index = _comboControls.SelectedIndex;
            if (index >= 0)
                _comboControls.Items[index] = _comboControls.Items[index];
            _enumerating = false;

            _propertyGrid.Refresh();
        }

        private void _comboControls_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_enumerating || _comboControls.SelectedItem == null)
                return;

            ObjectPicked?.Invoke((Control)_comboControls.SelectedItem);
        }
    }
}
