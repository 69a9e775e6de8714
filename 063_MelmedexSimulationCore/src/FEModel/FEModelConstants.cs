namespace Melmedex.Simulation.Core.FEModel
{
    /// <summary>
    /// Names of the FE model component's data the Simulation cells take.
    /// </summary>
    public static class FEModelConstants
    {
        /// <summary>
        /// The transfer types an FE model sends to a Simulation model.
        /// </summary>
        public static class SimulationFEModelDataTypes
        {
            /// <summary>The engineering data the FE model passes on.</summary>
            public const string EngineeringData = "EngineeringData";
        }
    }
}
