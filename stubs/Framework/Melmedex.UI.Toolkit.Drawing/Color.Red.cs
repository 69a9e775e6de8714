// Stand-in of the host framework (see README): the named colour the Engineering Data GUI (031) uses.
namespace Melmedex.UI.Toolkit.Drawing
{
    public partial struct Color
    {
        public static Color Red { get { return new Color(255, 0, 0); } }
    }
}
