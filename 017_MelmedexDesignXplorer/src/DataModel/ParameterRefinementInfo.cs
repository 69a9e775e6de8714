namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Holds information about the refinement of the parameters, and notifies when it changes.
    /// </summary>
    public class ParameterRefinementInfo : PropertiesChanged<ParameterRefinementInfo>
    {
        /// <summary>
        /// Initializes an instance of the parameter refinement information.
        /// </summary>
        public ParameterRefinementInfo()
        {
            // Must be set before Reset, so that the owner is in place by the time any snapshot is
            // taken.
            this.PropertiesOwner = this;
            // Reset only assigns the flags. It stores no snapshot and raises no event.
            Reset();
        }

        /// <summary>
        /// Resets all the flags to false.
        /// </summary>
        public void Reset()
        {
            HasOutputParameterToRefine = false;
            HasUndefinedTolerance = false;
            HasDiscrete = false;
        }

        /// <summary>
        /// Gets or sets a boolean indicating whether there is at least one output parameter to refine.
        /// </summary>
        public bool HasOutputParameterToRefine { get; set; }

        /// <summary>
        /// Gets or sets a boolean indicating whether there is at least one undefined tolerance.
        /// </summary>
        public bool HasUndefinedTolerance { get; set; }

        /// <summary>
        /// Gets or sets a boolean indicating whether there is at least one discrete parameter.
        /// </summary>
        public bool HasDiscrete { get; set; }
    }
}
