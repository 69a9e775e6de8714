namespace Melmedex.ICEMCFD
{
    /// <summary>What the mesher reports about its project; IC.Signal turns it into the cell's signal.</summary>
    public enum IcemcfdSignalFlag
    {
        None = 0,
        /// <summary>The mesher's input changed: the mesh needs an update.</summary>
        Modified = 1,
        /// <summary>The mesher took up the upstream data.</summary>
        Refreshed = 2,
        /// <summary>The mesh is generated.</summary>
        Updated = 3,
        /// <summary>A replay file waits in the project directory for the mesher to run it.</summary>
        ReplayGeometry = 4
    }
}
