 /*
  * Catches key-press and paint messages before they are dispatched. Arrow keys aimed at the frame
  * container, and F1 pressed there, in one of its child controls, in the toolbox or in a property
  * grid, are handed to the container as key events. The form and container are static, so every
  * instance shares them; SetForm and SetFrameContainer must run first. While the container is
  * null, every message passes through. Returning true consumes a message, and returning false lets
  * normal dispatch go on.
  */
 using System.Windows.Forms;
using InstallDesigner.Controls;

namespace InstallDesigner {
    public class MessageFilter : IMessageFilter {
        /// <summary>
        /// Used only to invalidate the main form when a control in the container paints, and null
        /// until SetForm runs.
        /// </summary>
        private static Form _formMain;
        private static ControlContainer _frameContainer;

        public MessageFilter() {
        }

        const int WM_PAINT = 0x000F;

        internal static readonly bool IsMono = System.Type.GetType("Mono.Runtime") != null;
        const int WM_KEYDOWN = 0x0100;

        const int VK_LEFT = 37;
        const int VK_UP = 38;
        const int VK_RIGHT = 39;
        const int VK_DOWN = 40;

        const int VK_F1 = 0x00000070;

        public static void SetForm(Form form) {
            _formMain = form;
        }

        public static void SetFrameContainer(ControlContainer controlContainer) {
            _frameContainer = controlContainer;
        }

        /// <summary>
        /// After this call, PreFilterMessage returns false at once for every message.
        /// </summary>
        public static void SetNullFrameContainer() {
            _frameContainer = null;
        }

        public bool PreFilterMessage(ref Message msg) {
            if (_frameContainer == null) {
                return false;
            }

            Control control = null;

            if (_frameContainer != null) {
                // First pass handles a key press whose target window is the container itself.
                if (msg.Msg == WM_KEYDOWN && msg.HWnd == _frameContainer.Handle) {
                    control = Control.FromHandle(msg.HWnd);

                    if (control != null) {
                        bool ctrlisPressed = false;

                        // The equality compares the whole modifier state, so the flag is true for
                        // Control alone or Shift alone. Control+Shift together, or Alt with either
                        // key, leaves it false.
                        if (Control.ModifierKeys == Keys.Control || Control.ModifierKeys == Keys.Shift) {
                            ctrlisPressed = true;
                        }

                        // WParam holds the virtual-key code. Each arrow key or F1 is forwarded,
                        // and true is returned so the container does not also get the raw key
                        // press.
                        if (msg.WParam.ToInt32() == VK_LEFT) {
                            _frameContainer.SetKeyDown(KeyEvent.Left, ctrlisPressed);
                            return true;
                        } else if (msg.WParam.ToInt32() == VK_RIGHT) {
                            _frameContainer.SetKeyDown(KeyEvent.Right, ctrlisPressed);
                            return true;
                        } else if (msg.WParam.ToInt32() == VK_UP) {
                            _frameContainer.SetKeyDown(KeyEvent.Up, ctrlisPressed);
                            return true;
                        } else if (msg.WParam.ToInt32() == VK_DOWN) {
                            _frameContainer.SetKeyDown(KeyEvent.Down, ctrlisPressed);
                            return true;
                        } else if (msg.WParam.ToInt32() == VK_F1) {
                            _frameContainer.SetKeyDown(KeyEvent.F1, ctrlisPressed);
                            return true;
                        }
                    }
                }

                // Second pass covers key presses to any window, including those sent to the
                // container that were not an arrow or F1.
                if (msg.Msg == WM_KEYDOWN) {
                    control = Control.FromHandle(msg.HWnd);

                    bool chkToolbox = false;

                    // FromHandle gives null when no control matches the window, and Parent can be
                    // null. Any exception from these lookups is swallowed, and chkToolbox keeps
                    // the value it had at that point.
                    try {
                        if (control is ToolBoxWindow) {
                            chkToolbox = true;
                        }

                        // Matches a control whose parent's parent is a PropertyGrid.
                        if (control.Parent.Parent is PropertyGrid) {
                            chkToolbox = true;
                        }
                    } catch {
                    }

                    // && binds tighter than ||, so this reads as (control not null and its parent
                    // is the container) or chkToolbox.
                    if (control != null && control.Parent == _frameContainer || chkToolbox) {
                        bool ctrlisPressed = false;

                        if (Control.ModifierKeys == Keys.Control || Control.ModifierKeys == Keys.Shift) {
                            ctrlisPressed = true;
                        }

                        // An arrow key is consumed here only when the target is the container
                        // window. From any other qualifying control it falls through and false is
                        // returned at the end.
                        if (msg.WParam.ToInt32() == VK_LEFT) {
                            if (_frameContainer.Handle == msg.HWnd) {
                                _frameContainer.SetKeyDown(KeyEvent.Left, ctrlisPressed);
                                return true;
                            }
                        } else if (msg.WParam.ToInt32() == VK_RIGHT) {
                            if (_frameContainer.Handle == msg.HWnd) {
                                _frameContainer.SetKeyDown(KeyEvent.Right, ctrlisPressed);
                                return true;
                            }
                        } else if (msg.WParam.ToInt32() == VK_UP) {
                            if (_frameContainer.Handle == msg.HWnd) {
                                _frameContainer.SetKeyDown(KeyEvent.Up, ctrlisPressed);
                                return true;
                            }
                        } else if (msg.WParam.ToInt32() == VK_DOWN) {
                            if (_frameContainer.Handle == msg.HWnd) {
                                _frameContainer.SetKeyDown(KeyEvent.Down, ctrlisPressed);
                                return true;
                            }
                        } else if (msg.WParam.ToInt32() == VK_F1) {
                            // F1 is forwarded from any qualifying control, so pressing it in the
                            // toolbox or a property grid also reaches the container.
                            _frameContainer.SetKeyDown(KeyEvent.F1, ctrlisPressed);
                            return true;
                        }
                    }
                }
            }

            // Every message not consumed above reaches this point, whatever its type, so the
            // control is looked up again.
            control = Control.FromHandle(msg.HWnd);

            // A paint for any control inside the container repaints the main form as well;
            // SetForm must have run first. The control still paints itself, and the main form's
            // own area alone is invalidated, so its paint brings no new paint of the control.
            if (_frameContainer != null && _frameContainer.Contains(control)) {
                if (msg.Msg == WM_PAINT) {
                    _formMain.Invalidate();
                }
            }

            // Paints and all unhandled messages go on to their windows.
            return false;
        }
    }
}
