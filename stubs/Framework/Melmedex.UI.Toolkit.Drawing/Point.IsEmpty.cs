// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit.Drawing
{
    public partial struct Point
    {
        public bool IsEmpty { get { return X == 0 && Y == 0; } }
    }
}
