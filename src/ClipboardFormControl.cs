/*
 * Captures a Windows Forms control as a serializable snapshot for the clipboard: the name of its
 * type's base type, its type's namespace and a table of property values whose declared types are
 * serializable. A static constructor registers one clipboard format named after the class's full
 * name, and every instance is stored under it. ControlFactory wraps snapshots in data objects
 * under that format, then rebuilds controls from them by creating a control by the recorded name
 * and copying the table back onto it.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;

namespace InstallDesigner
{
    [Serializable]
    public class ClipboardFormControl
    {
        private string ctrlName;
        private string partialName;
        private Hashtable propertyList = new Hashtable();

        private static DataFormats.Format format;

        static ClipboardFormControl()
        {
            format = DataFormats.GetFormat(typeof(ClipboardFormControl).FullName);
        }

        public static DataFormats.Format Format
        {
            get
            {
                return format;
            }
        }

        public string CtrlName
        {
            set
            {
                ctrlName = value;
            }
            get
            {
                return ctrlName;
            }
        }
        public string PartialName
        {
            set
            {
                partialName = value;
            }
            get
            {
                return partialName;
            }
        }

        public Hashtable PropertyList
        {
            get
            {
                return propertyList;
            }
        }

        public ClipboardFormControl()
        {

        }

        public ClipboardFormControl(Control control)
        {
            // The base type's name is kept, not the control's own type name, and
            // ControlFactory.CreateControl later matches this string against its switch.
            CtrlName = control.GetType().BaseType.Name;
            PartialName = control.GetType().Namespace;

            PropertyDescriptorCollection ctrlProperties = TypeDescriptor.GetProperties(control);
            foreach (PropertyDescriptor desc in ctrlProperties)
            {
                try
                {
                    // Properties whose declared type is not serializable are left out so the whole
                    // snapshot can be serialized; a getter that throws is traced and skipped, so
                    // one bad property never stops the rest.
                    if (desc.PropertyType.IsSerializable)
                    {
                        propertyList.Add(desc.Name, desc.GetValue(control));
                    }
                   
                }
                catch(Exception e)
                {
                    System.Diagnostics.Trace.WriteLine(e.Message);
                }
            }
            
        }
    }
}
