using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using InstallDesigner.Properties;

namespace InstallDesigner
{
    /// <summary>
    /// A progress window with a message and a Cancel button that runs on a thread of its own, so
    /// that a worker thread can show it, feed it and close it.
    /// </summary>
    public class AsynchronousDialog
    {
        public delegate void CancelDelegate();

        /// <summary>
        /// Raised on the dialog's thread when the user presses Cancel.
        /// </summary>
        public event CancelDelegate OnCancelHandler;

        private Form _form;
        private Label _labelMessage;
        private ProgressBar _progressBar;
        private Button _buttonCancel;
        private readonly ManualResetEvent _shown = new ManualResetEvent(false);

        /// <summary>
        /// Starts the dialog on its own thread and returns once it is shown.
        /// </summary>
        public void ShowProgressDialog()
        {
            _shown.Reset();
            Thread thread = new Thread(() =>
            {
                _form = new Form
                {
                    FormBorderStyle = FormBorderStyle.FixedDialog,
                    MaximizeBox = false,
                    MinimizeBox = false,
                    ControlBox = false,
                    StartPosition = FormStartPosition.CenterScreen,
                    ClientSize = new Size(380, 110),
                    Icon = Resources.AppIcon,
                    TopMost = true
                };
                _labelMessage = new Label { Location = new Point(12, 10), Size = new Size(356, 34) };
                _progressBar = new ProgressBar { Location = new Point(12, 48), Size = new Size(356, 18), Maximum = 100 };
                _buttonCancel = new Button { Text = "&Cancel", Location = new Point(293, 76), Size = new Size(75, 24) };
                _buttonCancel.Click += (sender, e) =>
                {
                    _buttonCancel.Enabled = false;
                    OnCancelHandler?.Invoke();
                };
                _form.Controls.AddRange(new Control[] { _labelMessage, _progressBar, _buttonCancel });
                _form.Shown += (sender, e) => _shown.Set();
                Application.Run(_form);
                _shown.Set();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            _shown.WaitOne();
        }

        public void SetTitle(string title, string message)
        {
            OnDialog(() =>
            {
                _form.Text = title;
                _labelMessage.Text = message;
            });
        }

        public void SetProgress(int percent)
        {
            OnDialog(() => _progressBar.Value = Math.Max(0, Math.Min(100, percent)));
        }

        /// <summary>
        /// Shows the message in place of the last one, or after it when append is true.
        /// </summary>
        public void UpdateMessage(string message, bool append)
        {
            OnDialog(() => _labelMessage.Text = append ? _labelMessage.Text + Environment.NewLine + message : message);
        }

        /// <summary>
        /// Shows the closing message and closes the dialog after the given time, or once a message
        /// box of the program no longer keeps it disabled (Mono disables it, and then ignores Close).
        /// </summary>
        public void CloseDialog(string message, int milliseconds)
        {
            OnDialog(() =>
            {
                _labelMessage.Text = message;
                _buttonCancel.Enabled = false;
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = Math.Max(1, milliseconds) };
                timer.Tick += (sender, e) =>
                {
                    if (!_form.Enabled)
                        return;
                    timer.Stop();
                    _form.Close();
                };
                timer.Start();
            });
        }

        private void OnDialog(Action action)
        {
            if (_form == null || _form.IsDisposed)
                return;

            try
            {
                _form.Invoke(action);
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException)
            {
            }
        }
    }
}
