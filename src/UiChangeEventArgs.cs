/*
 * Event data holding one flag, Changed, set by the constructor.
 */
namespace InstallDesigner
{
    public class UiChangeEventArgs
    {
        public bool Changed;
        public UiChangeEventArgs(bool changed)
        {
            Changed = changed;
        }
    }
}
