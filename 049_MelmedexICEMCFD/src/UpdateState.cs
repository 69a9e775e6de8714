namespace Melmedex.ICEMCFD
{
    /// <summary>The update a cell needs.</summary>
    public enum UpdateState
    {
        /// <summary>The project must be updated (the mesher's input changed).</summary>
        UpdateProject = IcemcfdSignalFlag.Modified
    }
}
