namespace Melmedex.ACT.Interfaces.System
{
    /// <summary>
    /// The applications named by <see cref="PublishedApplicationAttribute"/>.
    /// </summary>
    public enum PublishedApplications
    {
        All,
        Mechanical,
        DesignModeler,
        Project
    }
}
