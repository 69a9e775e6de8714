namespace Melmedex.DesignModeler.Core.DataModel
{
    /// <summary>
    /// Enumeration of startup applets
    /// </summary>
    public enum StartupApplet
    {
        /// <summary>
        /// Meshing Mode / WorkBench Level
        /// </summary>
        MeshingMode = 0,

        /// <summary>
        /// Design Simulation
        /// </summary>
        DSApplet = 1,

        /// <summary>
        /// AutoGrid Mode
        /// </summary>
        AGApplet = 2,

        /// <summary>
        /// FE Modeler Mode
        /// </summary>
        FEApplet = 3
    }
  
}
