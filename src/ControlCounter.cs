/*
 * Hands out default names for new controls: each known kind has its own counter, and a running
 * total counts every request of any kind. A known kind gets its name plus its next number;
 * anything else gets "Object" plus the total.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace InstallDesigner
{
    public class ControlCounter
    {
        private Dictionary<string, int> _counter;
        private int _total;

        public ControlCounter()
        {
            _counter = new Dictionary<string, int>();
            _total = 0;

            // Keys must match the ctrlName given to GetNextName exactly, case included; any other
            // string takes the fallback branch.
            _counter.Add("Form", 0);
            _counter.Add("Page", 0);
            _counter.Add("Label", 0);
            _counter.Add("Link", 0);
            _counter.Add("TextBox", 0);
            _counter.Add("GroupBox", 0);
            _counter.Add("PictureBox", 0);
            _counter.Add("ListBox", 0);
            _counter.Add("ComboBox", 0);
            _counter.Add("Button", 0);
            _counter.Add("CheckBox", 0);
            _counter.Add("TreeView", 0);
            _counter.Add("MonthCalender", 0);

            _counter.Add("DatePicker", 0);
            _counter.Add("Panel", 0);
            _counter.Add("ProgressBar", 0);
            _counter.Add("RichTextBox", 0);
            _counter.Add("RadioButton", 0);
            _counter.Add("TrackBar", 0);
        }

        public string GetNextName(string ctrlName)
        {
            string ret = null;
            // The total grows on every call, known kind or not, so fallback numbers skip. Example:
            // "Label", "Label", then "Slider" give "Label1", "Label2", "Object3".
            _total++;

            int nextCounter;

            if (_counter.TryGetValue(ctrlName, out nextCounter))
            {
                nextCounter++;
                ret = ctrlName + nextCounter.ToString();
                _counter[ctrlName] = nextCounter;
            }
            else
            {
                ret = "Object" + _total.ToString();
            }

            return ret;
        }

    }
}
