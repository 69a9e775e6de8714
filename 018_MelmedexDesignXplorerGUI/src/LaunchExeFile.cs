using System.Diagnostics;
using Melmedex.UI.Toolkit;

namespace Melmedex.DesignXplorer.GUI.GUIOperations
{
    /// <summary>
    /// Starts the program the edit button of a candidate or optimization table launches (the post tool): the user
    /// picks its executable file. Written from its callers, which give it nothing.
    /// </summary>
    public class LaunchExeFile
    {
        public void Start()
        {
            string fileName = null;
            if (FileDialog.ShowOpenDialog(null, null, "Executable files (*.exe)|*.exe", 0, ref fileName) != DialogResult.OK
                || string.IsNullOrEmpty(fileName))
                return;

            Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = false })?.Dispose();
        }
    }
}
