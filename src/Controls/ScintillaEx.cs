/*
 * Holds three small property-grid helper types. BmpFileNameEditor opens a modal file dialog
 * filtered to .bmp files to edit a path value. SetKeyEventArgs carries a key and a shift/ctrl
 * flag. PropertyGridItem is a fixed grid item whose label is a property name and whose value is a
 * GridCheckBoxList; it has no parent, children or descriptor.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using InstallDesigner.Properties;

namespace InstallDesigner.Controls
{
    public class BmpFileNameEditor : UITypeEditor
    {
        /// <summary>
        /// One dialog per editor instance is reused for every edit, so its filter and file name are
        /// reset on each call.
        /// </summary>
        private OpenFileDialog openFileDialog = new OpenFileDialog();
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        // Displays the OpenFileDialog on the screen.
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // A null value starts the dialog with an empty file name; any other value is shown
            // through its ToString text.
            openFileDialog.FileName = (value == null ? "" : value.ToString());
            openFileDialog.Filter = "Bitmaps (*.bmp)|*.bmp";

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                return openFileDialog.FileName;
            }
            // On cancel, the base UITypeEditor returns the value it was given, so the property
            // keeps its old path.
            return base.EditValue(context, provider, value);
        }
    }

    public class SetKeyEventArgs
    {
        /// <summary>
        /// Public fields with no constructor, so callers fill both fields after creating the
        /// object.
        /// </summary>
        public KeyEvent Key;
        public bool ShiftCtrl;
    }

    [Serializable]
	public class PropertyGridItem : GridItem
	{
        //To create this Object needs in FormDesigner to Create:
        // * Variables.cs
        // * GridCheckBoxList.cs
        public override GridItemCollection GridItems
        {
            get 
            {
                return null;
            }
        }

        public override GridItemType GridItemType
        {
            get 
            {
                return GridItemType.Property;
            }
        }

        /// <summary>
        /// Getter-only auto property, so it can be assigned only in the constructor and never
        /// changes afterwards.
        /// </summary>
        public override string Label
        {
            get;
        }

        public override GridItem Parent
        {
            get 
            {
                return null;
            }
        }

        public override System.ComponentModel.PropertyDescriptor PropertyDescriptor
        {
            get 
            {
                return null;
            }
        }


        /// <summary>
        /// Also getter-only: it holds the GridCheckBoxList passed to the constructor for the whole
        /// life of the item.
        /// </summary>
        public override object Value
        {
            get;
        }

        //Value is bool = CheckBox              Label = string        Overwrite this functions only needed for Labels
        public override bool Select()
        {
            // Reports that selection did not happen, so the item never becomes the grid's selected
            // entry through this call.
            return false;
        }




        //We need this Constructor as our helper
        public PropertyGridItem(string propertyName, GridCheckBoxList cbListProperty)
        {
            // The property name becomes the grid label, and the check box list becomes the item's
            // value.
            Label = propertyName;
            Value = cbListProperty;
        }
	}
}
