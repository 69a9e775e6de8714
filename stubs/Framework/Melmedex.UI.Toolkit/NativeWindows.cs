// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Toolkit
{
    /// <summary>The windows of the toolkit's dialogs, as forms of Mono's Windows Forms where a display is available.</summary>
    internal static class NativeWindows
    {
        /// <summary>Whether there is a screen to open windows on (on Unix: an X display).</summary>
        public static bool Available
        {
            get { return Environment.OSVersion.Platform != PlatformID.Unix || !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")); }
        }

        /// <summary>Opens a modal window of that title and size, runs the dialog in it once it shows, and closes it.</summary>
        public static void ShowModal(string title, int width, int height, Action run)
        {
            using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
            {
                form.Text = title;
                form.ShowInTaskbar = false;
                if (width > 0 && height > 0) form.ClientSize = new System.Drawing.Size(width, height);
                form.Shown += (sender, args) => form.BeginInvoke(new Action(() =>
                {
                    run();
                    form.Close();
                }));
                form.ShowDialog();
            }
        }
    }
}
