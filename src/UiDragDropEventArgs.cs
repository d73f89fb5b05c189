/*
 * Event data holding one string array, Files, set by the constructor.
 */
namespace InstallDesigner
{
    public class UiDragDropEventArgs
    {
        public string[] Files;
        public UiDragDropEventArgs(string[] files)
        {
            Files = files;
        }
    }
}
