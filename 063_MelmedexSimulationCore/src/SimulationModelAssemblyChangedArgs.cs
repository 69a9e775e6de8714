using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.ModelAssembly;


namespace Melmedex.Simulation.Core
{
    // This is a small wrapper class that represents the required arguments that are
    // passed to subscribers of the modelAssemblyChanged event so that id does not
    // need to be a part of the existing ModelAssemblySourceChangedArgs ACT class.
    public class SimulationModelAssemblyChangedArgs :
        ModelAssemblySourceChangedArgs
    {
        // Uses CLSID of the parent since the parent for a workbench property sheet
        // will be an entity like a CFD domain. This information will be used to identify
        // the creator of the list.
        public List<uint> ObjectCLSIDs;
        // Uses Runtime ID of the parent since the parent for a workbench property sheet
        // will be an entity like a CFD domain.
        // This information will be used to identify if the list should be cleared or not.
        public List<uint> ObjectIDs;
        /// <summary>
        /// The lists appear to be read in parallel, one entry per affected object, so subscribers
        /// expect equal lengths.
        /// </summary>
        public List<uint> PropertyDISPIDs;
        public string File;
        /// <summary>
        /// Holds one suppression state per object in ObjectIDs order.
        /// </summary>
        public List<bool> ObjectSuppressed;
    }
}
