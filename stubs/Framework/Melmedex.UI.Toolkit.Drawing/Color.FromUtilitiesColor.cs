// Stand-in of the host framework (see README): the DesignXplorer GUI (018) draws with the framework's
// packed colours (017's chart colours).
namespace Melmedex.UI.Toolkit.Drawing
{
    public partial struct Color
    {
        public static implicit operator Color(Melmedex.Utilities.Color color)
        {
            return new Color(color.Red, color.Green, color.Blue);
        }
    }
}
