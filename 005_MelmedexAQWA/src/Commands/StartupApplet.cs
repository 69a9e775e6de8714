/*
 * Names the five applet choices available at startup, MeshingMode included.
 */
namespace Melmedex.AQWA.Commands
{
    public enum StartupApplet
    {
        /// <summary>
        /// As the first member, this is the enum's default value, zero.
        /// </summary>
        MeshingMode,
        DSApplet,
        AGApplet,
        FEApplet,
        AQWAApplet
    }
}
