namespace Melmedex.DesignXplorer.DataModel
{
    public class ParameterRefinementInfo : PropertiesChanged<ParameterRefinementInfo>
    {
        public ParameterRefinementInfo()
        {
            // The owner must be set before Reset so that the base class can inspect this
            // instance's properties.
            PropertiesOwner = this;
            Reset();
        }

        /// <summary>
        /// Clears every flag; the refresh sets them again, and each one only moves from false to
        /// true within a single pass.
        /// </summary>
        public void Reset()
        {
            HasDiscrete = false;
            HasOutputParameterToRefine = false;
            HasUndefinedTolerance = false;
        }

        //Defines if the DT has discrete input parameter
        public bool HasDiscrete
        {
            get;
            set;
        }

        //Defines if there are output parameter to refine
        public bool HasOutputParameterToRefine
        {
            get;
            set;
        }

        //Defines if an output parameter has an undefined tolerance
        public bool HasUndefinedTolerance
        {
            get;
            set;
        }
    }

    // Holds information about the parameter relationships of a container
    public class ParameterRelationshipsInfo : PropertiesChanged<ParameterRelationshipsInfo>
    {
        public ParameterRelationshipsInfo()
        {
            // The owner is set before Reset so that change tracking reads this instance's
            // properties.
            PropertiesOwner = this;
            Reset();
        }

        public void Reset()
        {
            // The count is reset along with the flags, so after a refresh it holds only the
            // enabled relationships counted in that pass.
            EnableCount = 0;
            HasEnabledRelation = false;
            HasDisbaleRelation = false;
            HasUndefinedRelation = false;
            HasLessThanRelation = false;
            HasGreaterThanRelation = false;
            HasErrorMessage = false;
            HasInfeasibleStartingPoint = false;
        }

        //Number of enabled relationships
        public int EnableCount
        {
            get;
            set;
        }

        //Defines if there are enabled relationships
        public bool HasEnabledRelation
        {
            get;
            set;
        }

        //Defines if there are disabled relationships
        public bool HasDisbaleRelation
        {
            get;
            set;
        }

        //Defines if there are undefined relationships
        public bool HasUndefinedRelation
        {
            get;
            set;
        }

        //Defines if there are 'less than' relationships
        public bool HasLessThanRelation
        {
            get;
            set;
        }

        //Defines if there are 'greater than' relationships
        public bool HasGreaterThanRelation
        {
            get;
            set;
        }

        //Defines if a relationship has an error message
        public bool HasErrorMessage
        {
            get;
            set;
        }

        //Defines if a relationship has an infeasible starting point
        public bool HasInfeasibleStartingPoint
        {
            get;
            set;
        }
    }
}
