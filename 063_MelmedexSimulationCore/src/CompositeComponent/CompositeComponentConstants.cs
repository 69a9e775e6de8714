namespace Melmedex.Simulation.Core.CompositeComponent
{
    /// <summary>
    /// Names of the composite component's data the Simulation cells take.
    /// </summary>
    public static class CompositeComponentConstants
    {
        /// <summary>
        /// The transfer types a composite component sends to a Simulation model.
        /// </summary>
        public static class SimulationCompositeComponentDataTypes
        {
            /// <summary>The composite engineering data (the layered materials).</summary>
            public const string CompositeEngineeringData = "CompositeEngineeringData";
        }
    }
}
