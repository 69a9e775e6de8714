/*
 * Presents an optimizer to user code through IUserOptimizer by combining two sources. Capability
 * settings are read and written straight through to the SimOptimizer given to the constructor, so
 * each write changes that entity at once. These settings include parameter limits, supported
 * objective and constraint types, and objective and constraint counts. The Defined properties and
 * IsDirectOptimization have no setters and come from the DXOptimizer, reporting what the current
 * setup contains. A caller can therefore read each capability next to the matching count actually
 * in use.
 */
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.UserObject;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.DesignXplorer.API.Optimization;

namespace Melmedex.DesignXplorer.Commands
{
    public class DXUserOptimizer : UserEntity, IUserOptimizer
    {
        /// <summary>
        /// Shared with whoever built this object. Its values are read on every access and never
        /// written from this class.
        /// </summary>
        private readonly DXOptimizer _dxOptimizer;

        public DXUserOptimizer(SimOptimizer optimizer, DXOptimizer dxOptimizer) : base(optimizer)
        {
            _dxOptimizer = dxOptimizer;
        }

        /// <summary>
        /// Hides UserEntity.Entity with a SimOptimizer view. Every pass-through property below goes
        /// through this cast.
        /// </summary>
        protected SimOptimizer Entity { get { return (SimOptimizer) base.Entity; } }

        /// <summary>
        /// Read-only here. Only the DXOptimizer's own setter changes this value.
        /// </summary>
        public bool IsDirectOptimization { get { return _dxOptimizer.IsDirectOptimization; } }

        public int MaximumNumberOfInputParameters
        {
            get { return Entity.MaximumNumberOfInputParameters; }
            set { Entity.MaximumNumberOfInputParameters = value; }
        }

        public int MaximumNumberOfDoubleParameters
        {
            get { return Entity.MaximumNumberOfDoubleParameters; }
            set { Entity.MaximumNumberOfDoubleParameters = value; }
        }

        public int MaximumNumberOfDoubleListParameters
        {
            get { return Entity.MaximumNumberOfDoubleListParameters; }
            set { Entity.MaximumNumberOfDoubleListParameters = value; }
        }

        /// <summary>
        /// The names differ here: GridIntervalSupported reads and writes
        /// GridIntervalOnInputParameter on the entity.
        /// </summary>
        public bool GridIntervalSupported
        {
            get { return Entity.GridIntervalOnInputParameter; }
            set { Entity.GridIntervalOnInputParameter = value; }
        }

        public int MaximumNumberOfIntegerListParameters
        {
            get { return Entity.MaximumNumberOfIntegerListParameters; }
            set { Entity.MaximumNumberOfIntegerListParameters = value; }
        }

        public bool ObjectiveOnInputParameter
        {
            get { return Entity.ObjectiveOnInputParameter; }
            set { Entity.ObjectiveOnInputParameter = value; }
        }

        public bool ConstraintOnInputParameter
        {
            get { return Entity.ConstraintOnInputParameter; }
            set { Entity.ConstraintOnInputParameter = value; }
        }

        public bool ParameterRelationship
        {
            get { return Entity.ParameterRelationship; }
            set { Entity.ParameterRelationship = value; }
        }

        public bool MinimizeObjective
        {
            get { return Entity.MinimizeObjective; }
            set { Entity.MinimizeObjective = value; }
        }

        public bool MaximizeObjective
        {
            get { return Entity.MaximizeObjective; }
            set { Entity.MaximizeObjective = value; }
        }

        public bool SeekObjective
        {
            get { return Entity.SeekObjective; }
            set { Entity.SeekObjective = value; }
        }

        public bool LessThanConstraint
        {
            get { return Entity.LessThanConstraint; }
            set { Entity.LessThanConstraint = value; }
        }

        public bool GreaterThanConstraint
        {
            get { return Entity.GreaterThanConstraint; }
            set { Entity.GreaterThanConstraint = value; }
        }

        public bool EqualToConstraint
        {
            get { return Entity.EqualToConstraint; }
            set { Entity.EqualToConstraint = value; }
        }

        public bool InsideBoundsConstraint
        {
            get { return Entity.InsideBoundsConstraint; }
            set { Entity.InsideBoundsConstraint = value; }
        }

        /// <summary>
        /// Minimum and maximum counts are stored as given, with no range check. A minimum larger
        /// than the matching maximum is accepted.
        /// </summary>
        public int MinimumNumberOfObjectives
        {
            get { return Entity.MinimumNumberOfObjectives; }
            set { Entity.MinimumNumberOfObjectives = value; }
        }

        public int MaximumNumberOfObjectives
        {
            get { return Entity.MaximumNumberOfObjectives; }
            set { Entity.MaximumNumberOfObjectives = value; }
        }

        public int MinimumNumberOfConstraints
        {
            get { return Entity.MinimumNumberOfConstraints; }
            set { Entity.MinimumNumberOfConstraints = value; }
        }

        public int MaximumNumberOfConstraints
        {
            get { return Entity.MaximumNumberOfConstraints; }
            set { Entity.MaximumNumberOfConstraints = value; }
        }

        public bool ObjectiveImportance
        {
            get { return Entity.ObjectiveImportance; }
            set { Entity.ObjectiveImportance = value; }
        }

        public bool ConstraintImportance
        {
            get { return Entity.ConstraintImportance; }
            set { Entity.ConstraintImportance = value; }
        }

        public bool ConstraintHandling
        {
            get { return Entity.ConstraintHandling; }
            set { Entity.ConstraintHandling = value; }
        }

        public bool StartingPointRequired
        {
            get { return Entity.StartingPointRequired; }
            set { Entity.StartingPointRequired = value; }
        }

        public bool LogFile
        {
            get { return Entity.LogFile; }
            set { Entity.LogFile = value; }
        }

        /// <summary>
        /// Passed through as a plain string. No set of allowed values is enforced at this layer.
        /// </summary>
        public string HistoryChartXAxisType
        {
            get { return Entity.HistoryChartXAxisType; }
            set { Entity.HistoryChartXAxisType = value; }
        }

        /// <summary>
        /// BasedOnResponseSurfaceOnly and BasedOnDirectOptimizationOnly are separate entity flags,
        /// so setting one does not clear the other.
        /// </summary>
        public bool BasedOnResponseSurfaceOnly
        {
            get { return Entity.BasedOnResponseSurfaceOnly; }
            set { Entity.BasedOnResponseSurfaceOnly = value; }
        }

        public bool BasedOnDirectOptimizationOnly
        {
            get { return Entity.BasedOnDirectOptimizationOnly; }
            set { Entity.BasedOnDirectOptimizationOnly = value; }
        }

        public bool ConvergenceData
        {
            get { return Entity.ConvergenceData; }
            set { Entity.ConvergenceData = value; }
        }

        /// <summary>
        /// From here on, values come from the DXOptimizer rather than the SimOptimizer, and none
        /// has a setter. For example, with MaximumNumberOfInputParameters at 5 and
        /// NumberOfInputParametersDefined at 3, a caller gets both numbers here, and any comparison
        /// between them is up to the caller.
        /// </summary>
        public int NumberOfInputParametersDefined => _dxOptimizer.NumberOfInputParametersDefined;

        public int NumberOfDoubleParametersDefined => _dxOptimizer.NumberOfDoubleParametersDefined;

        public int NumberOfDoubleListParametersDefined => _dxOptimizer.NumberOfDoubleListParametersDefined;

        public int NumberOfIntegerListParametersDefined => _dxOptimizer.NumberOfIntegerListParametersDefined;

        public int NumberOfObjectivesDefined => _dxOptimizer.NumberOfObjectivesDefined;

        public int NumberOfConstraintsDefined => _dxOptimizer.NumberOfConstraintsDefined;

        /// <summary>
        /// Objectives and constraints placed on input parameters are counted separately from the
        /// totals above. Their capability counterparts are ObjectiveOnInputParameter and
        /// ConstraintOnInputParameter.
        /// </summary>
        public int NumberOfObjectivesDefinedOnInputs => _dxOptimizer.NumberOfObjectivesDefinedOnInputs;

        public int NumberOfConstraintsDefinedOnInputs => _dxOptimizer.NumberOfConstraintsDefinedOnInputs;

        /// <summary>
        /// Each Defined flag pairs with the capability flag of the same stem above, such as
        /// MinimizeObjectiveDefined with MinimizeObjective. The first reports use and the second
        /// reports support.
        /// </summary>
        public bool MinimizeObjectiveDefined => _dxOptimizer.MinimizeObjectiveDefined;

        public bool MaximizeObjectiveDefined => _dxOptimizer.MaximizeObjectiveDefined;

        public bool SeekObjectiveDefined => _dxOptimizer.SeekObjectiveDefined;

        public bool LessThanConstraintDefined => _dxOptimizer.LessThanConstraintDefined;

        public bool GreaterThanConstraintDefined => _dxOptimizer.GreaterThanConstraintDefined;

        public bool EqualToConstraintDefined => _dxOptimizer.EqualToConstraintDefined;

        public bool InsideBoundsConstraintDefined => _dxOptimizer.InsideBoundsConstraintDefined;
    }
}
