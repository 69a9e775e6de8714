// ReSharper disable once CheckNamespace
namespace Melviren.AQWA.RemoteItf.Commands
{
    /// <summary>
    /// Command names sent between processes; reordering changes their numeric values.
    /// </summary>
    public enum General
    {
        UpdatePreferences
    }
}
