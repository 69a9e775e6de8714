// Stand-in of the host framework (see README): the screens of the machine (018's dialog sizes itself to the primary
// one), read from Windows Forms.
using Melmedex.UI.Toolkit.Drawing;

namespace Melmedex.UI.Toolkit
{
    public class Screen
    {
        private Screen(Rectangle workingArea) { WorkingArea = workingArea; }

        /// <summary>The part of the screen windows may take (without task bars).</summary>
        public Rectangle WorkingArea { get; private set; }

        public static Screen PrimaryScreen
        {
            get
            {
                System.Drawing.Rectangle area = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
                return new Screen(new Rectangle(area.X, area.Y, area.Width, area.Height));
            }
        }
    }
}
